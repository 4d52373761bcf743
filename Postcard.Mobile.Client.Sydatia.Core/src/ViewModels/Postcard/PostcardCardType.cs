/*
 * The kinds of postcard that PostcardViewModel.ForCard can build.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard;

public enum PostcardCardType
{
    Default,
    Photo,
    MultiPhoto,
    Video,
    WithoutVideo
}
