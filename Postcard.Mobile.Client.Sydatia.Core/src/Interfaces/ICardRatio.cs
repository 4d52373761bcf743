/*
 * Declares card proportions: a ratio, minimum and maximum width and height, sizes for a given
 * width or height, and default sizes for the final and thumbnail cards, all returned as float
 * SizeF.
 */
using System.Drawing;

namespace Postcard.Mobile.Client.Sydatia.Core.Interfaces;

public interface ICardRatio
{
    float Ratio { get; }

    float MaxWidth { get; }
    float MinWidth { get; }
    float MaxHeight { get; }
    float MinHeight { get; }

    SizeF GetSizeForWidth(float width);

    SizeF GetSizeForHeight(float height);

    SizeF GetDefaultSizeForFinalCard();
    SizeF GetDefaultSizeForThumbnailCard();
}
