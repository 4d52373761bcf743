/*
 * Image sources for the editor: an abstract base plus implementations that read a raw app resource
 * or a file URI. Each source can produce an Android Bitmap for editing, a Subsampling Scale Image
 * View source for display, and a clone. GetImage passes the bitmap through ToBitmap into the
 * IBitmap type of the transformations library. The resource and URI sources keep only a name or
 * path and decode again on every read of Bitmap, using their ImageSourceOption.
 */
using System;
using Android.Graphics;
using Com.Davemorrissey.Labs.Subscaleview;
using Quaritro.Image.Transformations.Maui.Foundations.Transformations;
using Quaritro.Image.Transformations.Maui.Platforms.Android.Foundations.Work;
using Quaritro.Xamarin.PhotoEditor.Interfaces;
using Java.Lang;
using Bitmap = Android.Graphics.Bitmap;

namespace Quaritro.Xamarin.PhotoEditor.Image
{
    /// <summary>
    /// Abstract Image Source.
    /// </summary>
    public abstract class ImageSource : Java.Lang.Object, IImageSource
    {
        public abstract Com.Davemorrissey.Labs.Subscaleview.ImageSource ToSubscaleviewImageSource();

        public abstract Bitmap Bitmap { get; }

        public abstract object Clone();

        protected ImageSource(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        protected ImageSource()
        {
        }

        protected ImageSource(ImageSource imageSource)
        {
        }

        /// <summary>
        /// Reads Bitmap on each call, so a source that decodes lazily decodes again every time.
        /// </summary>
        public IBitmap GetImage() => this.Bitmap.ToBitmap();

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// A source named by FileName, which is used both for display and for decoding.
    /// </summary>
    public class RawResourcesImageSource : BaseConfigurableImageSource
    {
        public string FileName { get; set; }

        public RawResourcesImageSource(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        public RawResourcesImageSource(string fileName, ImageSourceOption options) : base(options)
        {
            FileName = fileName;
        }

        public RawResourcesImageSource(RawResourcesImageSource imageSource) : base(imageSource)
        {
            FileName = imageSource.FileName;
        }

        public override object Clone()
        {
            return new RawResourcesImageSource(this);
        }

        public override Com.Davemorrissey.Labs.Subscaleview.ImageSource ToSubscaleviewImageSource()
        {
            // Display goes through the library's asset loader, while Bitmap reads res/raw through
            // the class loader; both use the same FileName.
            return Com.Davemorrissey.Labs.Subscaleview.ImageSource.Asset(FileName);
        }

        /// <summary>
        /// Example: FileName "photo.jpg" is read from "res/raw/photo.jpg". BitmapFactory returns
        /// null when the stream cannot be decoded.
        /// </summary>
        public override Bitmap Bitmap
        {
            get
            {
                using (var stream = Class.ClassLoader.GetResourceAsStream($"res/raw/{FileName}"))
                {
                    return BitmapFactory.DecodeStream(stream, null, Options.ToBitmapFactoryOptions());
                }
            }
        }
    }

    /// <summary>
    /// ImageSource imp that encapsulates uri for
    /// allowing lazy loading images.
    /// </summary>
    public class UriImageSource : BaseConfigurableImageSource
    {
        /// <summary>
        /// Stored as a string, so each read of Uri parses it again and returns a new Uri object.
        /// </summary>
        private string _path;

        public Android.Net.Uri Uri
        {
            get => Android.Net.Uri.Parse(_path);
            // Assigning null throws NullReferenceException from ToString.
            set => _path = value.ToString();
        }

        public UriImageSource(IntPtr handle, Android.Runtime.JniHandleOwnership transfer)
            : base(handle, transfer)
        {
        }

        /// <summary>
        /// Goes through the base default constructor, so decoding uses a default ImageSourceOption.
        /// </summary>
        public UriImageSource(Android.Net.Uri uri)
        {
            Uri = uri;
        }

        public UriImageSource(Android.Net.Uri uri, ImageSourceOption options) : base(options)
        {
            Uri = uri;
        }

        protected UriImageSource(UriImageSource imageSource) : base(imageSource)
        {
            Uri = imageSource.Uri;
        }



        public override Com.Davemorrissey.Labs.Subscaleview.ImageSource ToSubscaleviewImageSource()
        {
            return Com.Davemorrissey.Labs.Subscaleview.ImageSource.InvokeUri(Uri);
        }

        /// <summary>
        /// Only the path part of the URI is used, so decoding reads a file on the device, while
        /// ToSubscaleviewImageSource hands the whole URI to the viewer.
        /// </summary>
        public override Bitmap Bitmap => BitmapFactory.DecodeFile(Uri.Path, Options.ToBitmapFactoryOptions());

        public override object Clone()
        {
            return new UriImageSource(this);
        }
    }
}
