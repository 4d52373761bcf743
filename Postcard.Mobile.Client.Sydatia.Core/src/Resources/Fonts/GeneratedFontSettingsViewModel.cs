/*
 * Supplies a fixed table of five fonts, each with sizes S, M and L. Each size gives how many
 * characters per line and how many lines fit at that size. GeneratedFontSettingsHelpers looks
 * entries up by font and size name, or picks the size allowing the most characters per line.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.Resources.Fonts;

public static class GeneratedFontSettingsViewModel
{
    /// <summary>
    /// This is an expression-bodied property, so every read builds new model objects, and changes
    /// made by one caller never reach the next.
    /// </summary>
    public static IEnumerable<FontResourceModel> FontResourceViewModels => new List<FontResourceModel>
    {
        new()
        {
            // Font names must be passed to GetFont exactly as written here, because that lookup is
            // case-sensitive.
            Name = "IndieFlower",
            Sizes = new List<FontPropertiesResourceModel>
            {
                new()
                {
                    // Bigger sizes allow fewer characters and lines. IndieFlower S, at 36
                    // characters per line, is the largest in the table, so
                    // GetFontPropertiesWithMaxCharsPerLines returns this entry.
                    Name = "S", MaxCharsPerLines = 36, MaxLines = 27
                },
                new()
                {
                    Name = "M", MaxCharsPerLines = 16, MaxLines = 12
                },
                new()
                {
                    Name = "L", MaxCharsPerLines = 10, MaxLines = 8
                }
            }
        },
        new()
        {
            Name = "Lora",
            Sizes = new List<FontPropertiesResourceModel>
            {
                new()
                {
                    // Lora and Poppins have identical limits at every size. NotoSerif and OpenSans
                    // match them except at S, where they allow 24 characters per line instead of
                    // 26.
                    Name = "S", MaxCharsPerLines = 26, MaxLines = 28
                },
                new()
                {
                    Name = "M", MaxCharsPerLines = 11, MaxLines = 12
                },
                new()
                {
                    Name = "L", MaxCharsPerLines = 7, MaxLines = 8
                }
            }
        },
        new()
        {
            Name = "NotoSerif",
            Sizes = new List<FontPropertiesResourceModel>
            {
                new()
                {
                    Name = "S", MaxCharsPerLines = 24, MaxLines = 28
                },
                new()
                {
                    Name = "M", MaxCharsPerLines = 11, MaxLines = 12
                },
                new()
                {
                    Name = "L", MaxCharsPerLines = 7, MaxLines = 8
                }
            }
        },
        new()
        {
            Name = "OpenSans",
            Sizes = new List<FontPropertiesResourceModel>
            {
                new()
                {
                    Name = "S", MaxCharsPerLines = 24, MaxLines = 28
                },
                new()
                {
                    Name = "M", MaxCharsPerLines = 11, MaxLines = 12
                },
                new()
                {
                    Name = "L", MaxCharsPerLines = 7, MaxLines = 8
                }
            }
        },
        new()
        {
            Name = "Poppins",
            Sizes = new List<FontPropertiesResourceModel>
            {
                new()
                {
                    Name = "S", MaxCharsPerLines = 26, MaxLines = 28
                },
                new()
                {
                    Name = "M", MaxCharsPerLines = 11, MaxLines = 12
                },
                new()
                {
                    Name = "L", MaxCharsPerLines = 7, MaxLines = 8
                }
            }
        },
    };
}
