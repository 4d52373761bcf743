// Stand-in for the Android platform on this machine: a character of a char sequence by its index, as CharSequence.charAt gives it.
namespace Java.Lang;

public static class ICharSequenceExtensions
{
    public static char CharAt(this ICharSequence sequence, int index)
    {
        var text = sequence.ToString();
        if (index < 0 || index >= text.Length)
        {
            throw new IndexOutOfBoundsException($"index {index}, length {text.Length}");
        }

        return text[index];
    }
}
