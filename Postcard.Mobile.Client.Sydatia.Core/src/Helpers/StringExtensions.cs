/*
 * Substring tests that go beyond ordinal matching. The first uses culture-aware comparison with
 * options, so IgnoreNonSpace lets "cafe" match "café". The second decomposes both strings to FormD
 * before an ordinal check.
 */
using System.Globalization;
using System.Text;

namespace Postcard.Mobile.Client.Sydatia.Core.Helpers;

public static class StringExtensions
{
    public static bool Contains(
        this string source,
        string contains,
        CompareOptions compareOptions = CompareOptions.None)
    {
        // IndexOf returns -1 when the text is not found.
        return CultureInfo.CurrentCulture.CompareInfo.IndexOf(source, contains, compareOptions) != -1;
    }

    public static bool Contains(
        this string source,
        string contains)
    {
        return source.Normalize(NormalizationForm.FormD).Contains(contains.Normalize(NormalizationForm.FormD));
    }
}
