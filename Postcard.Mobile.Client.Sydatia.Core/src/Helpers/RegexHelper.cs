/*
 * Deletes every character that matches \d, so "A1b23" becomes "Ab".
 */
using System.Text.RegularExpressions;

namespace Postcard.Mobile.Client.Sydatia.Core.Helpers;

public static class RegexHelper
{
    public static string RemoveInt(string input)
    {
        return Regex.Replace(input, @"[\d]", string.Empty);
    }
}
