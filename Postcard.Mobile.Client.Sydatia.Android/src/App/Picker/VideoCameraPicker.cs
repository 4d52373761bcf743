/*
 * Sets up the shared camera picker base to capture video, and overrides its request code with a
 * constant that never changes between calls.
 */
using Android.Content;
using Android.Provider;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Picker
{
    public class VideoCameraPicker : CameraPicker
    {
        public VideoCameraPicker(IComponentWrapper componentWrapper) : base(componentWrapper, CaptureAction.Video)
        {
        }

        public override int ProvideRequestCode()
        {
            return 1541;
        }
    }
}
