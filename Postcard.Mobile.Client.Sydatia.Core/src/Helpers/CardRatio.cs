/*
 * Sets the size bounds BaseCardRatio works with: at most 1831 wide by 1276 high, and at least 256
 * by 178.
 */
using Postcard.Mobile.Client.Sydatia.Core.Interfaces;

namespace Postcard.Mobile.Client.Sydatia.Core.Helpers
{
    public class CardRatio : BaseCardRatio
    {
        public override float MaxWidth => 1831f;
        public override float MaxHeight => 1276f;
        public override float MinWidth => 256f;
        public override float MinHeight => 178f;
    }
}
