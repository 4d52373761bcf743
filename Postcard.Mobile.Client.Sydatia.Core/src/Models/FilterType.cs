/*
 * Lists eight filter kinds. With no explicit values they are numbered 0 to 7 in order, so
 * default(FilterType) is CIPhotoEffectChrome.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.Models;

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
