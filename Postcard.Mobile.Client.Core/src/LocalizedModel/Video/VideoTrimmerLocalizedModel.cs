/*
 * Exposes only the video trimmer title, read from L each time.
 */
namespace Postcard.Mobile.Client.Core.LocalizedModel.Video
{
    public class VideoTrimmerLocalizedModel
    {
        public string Title => L.video_trimmer_title;
    }
}
