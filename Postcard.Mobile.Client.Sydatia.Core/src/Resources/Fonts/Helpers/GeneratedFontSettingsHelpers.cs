/*
 * Extension methods that look up fonts and size limits in a font table.
 */
using Postcard.Mobile.Client.Sydatia.Core.Resources.Fonts;
using System.Collections.Generic;
using System.Linq;

namespace Postcard.Mobile.Client.Sydatia.Core.Resources.Fonts.Helpers;

public static class GeneratedFontSettingsHelpers
{
    public static FontResourceModel GetFont(
        this IEnumerable<FontResourceModel> fontsList,
        string fontName)
    {
        // Name matching is case-sensitive, and First throws InvalidOperationException when no font
        // matches.
        return fontsList.First(f => f.Name == fontName)!;
    }

    public static FontPropertiesResourceModel GetFontProperties(
        this IEnumerable<FontResourceModel> fontsList,
        string fontName,
        string sizeName)
    {
        var font = fontsList.GetFont(fontName);
        // Size names match ignoring case, so "s" finds "S"; an unknown size also throws.
        return font.Sizes.First(s => s.Name.Equals(sizeName, StringComparison.OrdinalIgnoreCase));
    }

    public static FontPropertiesResourceModel GetFontPropertiesWithMaxCharsPerLines(
        this IEnumerable<FontResourceModel> fontsList)
    {
        // Flattens every font's sizes, sorts them by MaxCharsPerLines descending and returns the
        // top size; an empty table throws.
        return fontsList
            .SelectMany(font => font.Sizes, (font, size) => new {font, size})
            .OrderByDescending(fs => fs.size.MaxCharsPerLines)
            .First()
            .size;
    }
}
