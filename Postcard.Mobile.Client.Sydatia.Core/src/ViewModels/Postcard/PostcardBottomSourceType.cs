/*
 * Lists postcard bottom source kinds: camera photo or video, albums, library, templates and
 * customization.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard;

public enum PostcardBottomSourceType
{
    CameraPhoto,
    CameraVideo,
    PhotosAlbum,
    PhotosLibrary,
    VideosAlbum,
    Templates,
    CustomizationCard,
    CustomizationPhoto
}
