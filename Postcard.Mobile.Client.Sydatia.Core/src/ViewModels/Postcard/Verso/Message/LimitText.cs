/*
 * Checks a proposed text edit against optional line and character limits, returning it when it
 * fits and the previous text otherwise; nulls count as empty.
 */
using System;
using Postcard.Mobile.Client.Sydatia.Core.Handler;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard.Verso.Message;

public class LimitText
{
    public int? MaxCharsPerLines { get; set; }
    public int? MaxLines { get; set; }

    /// <summary>
    /// Null if either limit is unset; 6 lines of 20 characters gives 120.
    /// </summary>
    private int? MaxChars => MaxLines * MaxCharsPerLines;

    private readonly static char[] NewLine = Environment.NewLine.ToCharArray();

    public string Text(string oldText, string newText)
    {
        newText ??= string.Empty;
        oldText ??= string.Empty;

        if (MaxCharsPerLines == null)
        {
            if (MaxLines != null && newText.Split(NewLine).Length > MaxLines)
                return oldText;

            if (MaxChars != null && newText.Replace(Environment.NewLine, string.Empty).Length > MaxChars)
                return oldText;
        }
        else
        {
            // With a width set, counts come from the width-aware helpers rather than newline
            // splitting.
            if (MaxLines != null && newText.CountLinesNumberLimitedByLength(MaxCharsPerLines.Value) > MaxLines)
                return oldText;

            if (MaxChars != null && newText.CountCharLimitedByLength(MaxCharsPerLines.Value) > MaxChars)
                return oldText;
        }

        return newText;
    }
}
