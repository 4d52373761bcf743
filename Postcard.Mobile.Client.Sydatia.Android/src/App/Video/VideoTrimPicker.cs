/*
 * Picker that opens VideoTrimActivity with a video path and reports the trimmed path back, using
 * request code 4081.
 */
using Android.Content;
using Postcard.Mobile.Client.Sydatia.Android.App.Picker;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Video
{
    public class VideoTrimPicker : BasePicker<string>
    {
        public VideoTrimPicker(IComponentWrapper componentWrapper) : base(componentWrapper)
        {
        }

        public override Intent ProvideIntent()
        {
            return new Intent(ComponentWrapper.Context, typeof(VideoTrimActivity));
        }

        public override void AddPrefilledData(string prefilledData, Intent intent)
        {
            VideoTrimActivity.PrefillData(intent, prefilledData);
        }

        public override int ProvideRequestCode()
        {
            return 4081;
        }

        /// <summary>
        /// The result intent is ignored, so a trim_error extra is not passed on.
        /// </summary>
        public override void OnCanceled(Intent data)
        {
            OnCanceled();
        }

        /// <summary>
        /// The trimmed path is read from the result's video_path extra.
        /// </summary>
        public override void OnOk(Intent data)
        {
            OnPicked(new PickerEventArgs<string>
            {
                Data = VideoTrimActivity.GetData(data)
            });
        }
    }
}
