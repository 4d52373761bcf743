/*
 * Eight image filter identifiers with implicit ordinals starting at 0, so CIPhotoEffectChrome is 0
 * and CISepiaTone is 7.
 */
namespace Postcard.Mobile.Client.Core.Models
{
    public enum FilterType
    {
        CIPhotoEffectChrome,
        CIPhotoEffectFade,
        CIPhotoEffectInstant,
        CIPhotoEffectNoir,
        CIPhotoEffectProcess,
        CIPhotoEffectTonal,
        CIPhotoEffectTransfer,
        CISepiaTone
    }
}
