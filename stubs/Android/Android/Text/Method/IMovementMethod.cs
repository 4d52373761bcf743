// Stand-in for the Android platform on this machine: how a text view answers touches on its text.
namespace Android.Text.Method;

public interface IMovementMethod
{
}
