// Stand-in for the Android platform on this machine: a text that carries spans.
using Java.Lang;

namespace Android.Text;

public interface ISpanned : ICharSequence
{
}
