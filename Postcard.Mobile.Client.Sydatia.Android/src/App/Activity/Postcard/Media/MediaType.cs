/*
 * Kinds of media item; none is 0, so it is the enum's default.
 */
namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Postcard.Media;

public enum MediaType
{
    none,
    ImportVideo,
    ImportPhoto,
    Photo,
    Video,
    Layout,
    Overlay,
    BlankOverlay
}
