// Stand-in for the Android platform on this machine: a filter a text view puts every new text through: it gives the text to use instead of source[start, end) put over dest[dstart, dend), or null to take it as it is.
using Java.Lang;

namespace Android.Text;

public interface IInputFilter
{
    ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend);
}
