/*
 * Derives card sizes from a fixed width-to-height ratio taken from the maximum dimensions. The
 * four bound properties throw unless a subclass overrides them, so every member here depends on a
 * subclass.
 */
using System.Drawing;

namespace Postcard.Mobile.Client.Sydatia.Core.Interfaces
{
    public class BaseCardRatio : ICardRatio
    {
        /// <summary>
        /// Each of these four getters throws NotImplementedException in this class, so a subclass
        /// must override all four.
        /// </summary>
        public virtual float MaxWidth => throw new System.NotImplementedException("You must implement this method on your side");
        public virtual float MinWidth => throw new System.NotImplementedException("You must implement this method on your side");
        public virtual float MaxHeight => throw new System.NotImplementedException("You must implement this method on your side");
        public virtual float MinHeight => throw new System.NotImplementedException("You must implement this method on your side");
        /// <summary>
        /// For example, MaxWidth 1500 and MaxHeight 1000 give 1.5. A zero MaxHeight gives infinity
        /// or NaN instead of an exception, because this is float division.
        /// </summary>
        public float Ratio => this.MaxWidth / this.MaxHeight;

        public SizeF GetDefaultSizeForFinalCard() => new SizeF(this.MaxWidth, this.MaxHeight);
        /// <summary>
        /// Uses the minimum bounds directly, so the thumbnail keeps Ratio only if the minimum
        /// bounds have the same proportions as the maximum ones.
        /// </summary>
        public SizeF GetDefaultSizeForThumbnailCard() => new SizeF(this.MinWidth, this.MinHeight);

        /// <summary>
        /// With Ratio 1.5, a height of 200 gives 300 by 200.
        /// </summary>
        public SizeF GetSizeForHeight(float height) => new SizeF(height * this.Ratio, height);
        /// <summary>
        /// With Ratio 1.5, a width of 300 gives 300 by 200, the inverse of GetSizeForHeight.
        /// </summary>
        public SizeF GetSizeForWidth(float width) => new SizeF(width, width / this.Ratio);
    }
}
