// Stand-in for the Android platform on this machine: what a text view reports before and after its text changes: the text (the old one before, the new one after), where the change starts, how many characters it replaces and how many replace them.
namespace Android.Text;

public class TextChangedEventArgs : EventArgs
{
    public TextChangedEventArgs(IEnumerable<char> text, int start, int before, int after)
    {
        Text = text;
        Start = start;
        BeforeCount = before;
        AfterCount = after;
    }

    public IEnumerable<char> Text { get; }

    public int Start { get; }

    public int BeforeCount { get; }

    public int AfterCount { get; }
}
