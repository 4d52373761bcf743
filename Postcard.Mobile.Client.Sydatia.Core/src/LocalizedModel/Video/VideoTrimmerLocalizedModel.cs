/*
 * Exposes the video trimmer screen's title, read from L on each access.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Video
{
    public class VideoTrimmerLocalizedModel
    {
        public string Title => L.video_trimmer_title;
    }
}
