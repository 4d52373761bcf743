/*
 * Base for image sources that decode with ImageSourceOption settings. The options are fixed at
 * construction, with a new default ImageSourceOption when none is given. The copy constructor
 * shares the same options instance instead of copying it.
 */
using System;

namespace Quaritro.Xamarin.PhotoEditor.Image
{
    public abstract class BaseConfigurableImageSource : ImageSource
    {
        public ImageSourceOption Options { get; }

        protected BaseConfigurableImageSource(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        protected BaseConfigurableImageSource() : this(new ImageSourceOption())
        {

        }

        protected BaseConfigurableImageSource(ImageSourceOption options)
        {
            Options = options;
        }

        protected BaseConfigurableImageSource(BaseConfigurableImageSource imageSource)
        {
            Options = imageSource.Options;
        }
    }
}
