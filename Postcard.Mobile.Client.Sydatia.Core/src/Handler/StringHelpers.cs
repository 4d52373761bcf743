/*
 * Counts the lines and characters that text takes up when it is wrapped at a fixed line length.
 * Environment.NewLine separates the explicit lines.
 */
using System;
using System.Linq;

namespace Postcard.Mobile.Client.Sydatia.Core.Handler;

public static class StringHelpers
{
    /// <summary>
    /// The whole newline sequence is rebuilt as the separator, so on platforms where it has two
    /// characters, each character on its own does not split the text.
    /// </summary>
    private static readonly char[] NewLine = Environment.NewLine.ToCharArray();

    /// <summary>
    /// With a limit, returns the sum of the wrapped line counts of the explicit lines. Without a
    /// limit, returns the number of explicit lines. Null gives 0, and an empty string gives 1.
    /// </summary>
    public static int CountLinesNumberLimitedByLength(this string? text, int? lengthLineLimit)
    {
        if (text is null)
            return 0;

        var splittedText = text.Split(new string(NewLine));

        if (lengthLineLimit.HasValue)
            return splittedText.Sum(t => CountNumberOfLines(t, lengthLineLimit!.Value));
        
        return splittedText.Length;
    }
    
    /// <summary>
    /// Ceiling division done by repeated subtraction: with a limit of 10, a 25-character text gives
    /// 3 and a 20-character text gives 2. An empty text still counts as one line.
    /// </summary>
    public static int CountNumberOfLines(string text, int lengthLineLimit)
    {
        var nbLines = 0;
        var length = text.Length;
        while(length > 0)
        {
            length -= lengthLineLimit;
            nbLines++;
        }
        return nbLines != 0 ? nbLines : 1;
    }
    
    /// <summary>
    /// Every line except the last is padded to the full limit. For example, with a limit of 10,
    /// "abc" + newline + "abcdefghijkl" gives 10 for the first line plus 10 + 2 for the last, which
    /// is 22.
    /// </summary>
    public static int CountCharLimitedByLength(this string text, int lengthLineLimit)
    {
        var nbLines = 0;
        var nbChars = 0;
        var splittedText = text.Split(new string(NewLine));
        int i = 0;
        while (i < splittedText.Length - 1)
        {
            nbLines += CountNumberOfLines(splittedText[i], lengthLineLimit);
            i++;
        }

        nbChars = nbLines * lengthLineLimit;
        // After the loop, i is the last index, so splittedText[i] below refers to the same string
        // as splittedText[^1].
        var lastLine = CountNumberOfLines(splittedText[^1], lengthLineLimit);
        if (lastLine > 1)
        {
            // An exact multiple counts every row in full; for example, 20 characters at a limit of
            // 10 adds 20. Otherwise the final partial row adds only its remainder.
            if (splittedText[i].Length % lengthLineLimit == 0 && splittedText[i].Length > 0)
            {
                nbChars += lastLine * lengthLineLimit;
            }
            else
            {
                nbChars += (lastLine - 1) * lengthLineLimit + splittedText[i].Length % lengthLineLimit;
            }
        }
        else
        {
            nbChars += splittedText[^1].Length;
        }
        return nbChars;
    }
}
