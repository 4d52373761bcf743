/*
 * Photo-only camera picker: it fixes the capture action to Image and uses request code 1542 so its
 * results are told apart from those of other pickers.
 */
namespace Postcard.Mobile.Client.Sydatia.Android.App.Picker
{
    public class PhotoCameraPicker : CameraPicker
    {
        public PhotoCameraPicker(IComponentWrapper componentWrapper)
            : base(componentWrapper, CaptureAction.Image)
        {
        }

        public override int ProvideRequestCode()
        {
            return 1542;
        }
    }
}
