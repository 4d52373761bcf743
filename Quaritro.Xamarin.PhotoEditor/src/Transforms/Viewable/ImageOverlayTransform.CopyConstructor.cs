using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Interfaces;

namespace Quaritro.Xamarin.PhotoEditor.Transforms.Viewable
{
    public partial class ImageOverlayTransform
    {
        /// <summary>
        /// The copy Clone makes: it shows the same image source at the same place, through its own
        /// clones of the sub-transforms.
        /// </summary>
        protected ImageOverlayTransform(ImageOverlayTransform transform)
            : base(transform)
        {
            ImageSource = transform.ImageSource;
            NormalizedRect = transform.NormalizedRect;
            Transforms = transform.Transforms.Select(t => (IViewableTransform)t.Clone()).ToList();
        }
    }
}
