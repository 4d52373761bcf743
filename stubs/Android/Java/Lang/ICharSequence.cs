// Stand-in for the Android platform on this machine: a readable run of characters (a text, with or without spans); ToString gives them as a string.
namespace Java.Lang;

public interface ICharSequence : IEnumerable<char>
{
}
