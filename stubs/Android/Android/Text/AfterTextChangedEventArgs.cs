// Stand-in for the Android platform on this machine: the notice a text view gives once its text has changed (the new text is the view's Text).
namespace Android.Text;

public class AfterTextChangedEventArgs : EventArgs
{
}
