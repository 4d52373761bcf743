/*
 * Maps the three font size options to a label, a pixel size for the card text and a separate pixel
 * size for on-screen display, and maps a pixel size back to its option.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard.Verso.Customization.Menu.Options.Models;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard.Verso.Customization.Helpers;

public static class FontSizeExtensions
{
    /// <summary>
    /// Pixel sizes used for card text; GetFromPixels searches this table in reverse, so its values
    /// must stay distinct.
    /// </summary>
    private static readonly Dictionary<FontSize, int> FontSizeMapping = new()
    {
        { FontSize.S, 8 },
        { FontSize.M, 18 },
        { FontSize.L, 28 }
    };
    
    /// <summary>
    /// Display sizes differ from the card text sizes: M is 18 in card text but 22 on screen.
    /// </summary>
    private static readonly Dictionary<FontSize, int> DisplaySizeMapping = new()
    {
        { FontSize.S, 16 },
        { FontSize.M, 22 },
        { FontSize.L, 26 }
    };
    
    public static string Title(this FontSize fontSize)
    {
        return fontSize switch
        {
            FontSize.S => "S",
            FontSize.M => "M",
            FontSize.L => "L",
            _ => throw new ArgumentOutOfRangeException(nameof(fontSize), fontSize, null)
        };
    }

    public static int SizeInPx(this FontSize fontSize)
    {
        if(FontSizeMapping.TryGetValue(fontSize, out var value))
        {
            return value;
        }

        throw new ArgumentOutOfRangeException(nameof(fontSize), fontSize, null);
    }

    public static int AdjustedDisplaySizeInPx(this FontSize fontSize)
    {
        if(DisplaySizeMapping.TryGetValue(fontSize, out var value))
        {
            return value;
        }

        throw new ArgumentOutOfRangeException(nameof(fontSize), fontSize, null);
    }

    /// <summary>
    /// Only an exact match is found: 18 gives M, while 20 matches nothing, so FirstOrDefault yields
    /// the enum's default value instead of throwing.
    /// </summary>
    public static FontSize GetFromPixels(this int sizeInPixel)
    {
        var closestSize = FontSizeMapping.FirstOrDefault(x => x.Value == sizeInPixel).Key;
        return closestSize;
    }
}
