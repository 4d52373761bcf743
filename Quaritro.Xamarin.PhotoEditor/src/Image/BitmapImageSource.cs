/*
 * Wraps an in-memory Android bitmap and keeps a private, immutable copy of it, so later changes to
 * the caller's bitmap do not reach the source. Each read of Bitmap returns a fresh mutable copy
 * that belongs to the reader. Clone copies the private bitmap again, and Dispose recycles only the
 * private copy.
 */
using System;
using Android.Graphics;
using Android.Runtime;
using Com.Davemorrissey.Labs.Subscaleview;

namespace Quaritro.Xamarin.PhotoEditor.Image
{
    public class BitmapImageSource : ImageSource
    {
        private Bitmap _bitmap;

        public override Bitmap Bitmap
            => this._bitmap.Copy(this._bitmap.GetConfig(), true);

        public BitmapImageSource(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        public BitmapImageSource(Bitmap bitmap)
        {
            this._bitmap = bitmap.Copy(bitmap.GetConfig(), false);
        }

        protected BitmapImageSource(BitmapImageSource imageSource) : base(imageSource)
        {
            this._bitmap = imageSource._bitmap.Copy(imageSource._bitmap.GetConfig(), false);
        }

        public override Com.Davemorrissey.Labs.Subscaleview.ImageSource ToSubscaleviewImageSource()
        {
            // Reads Bitmap, so each call hands the viewer a new copy.
            return Com.Davemorrissey.Labs.Subscaleview.ImageSource.InvokeBitmap(this.Bitmap);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this._bitmap.Recycle();
                this._bitmap.Dispose();
            }

            base.Dispose(disposing);
        }

        public override object Clone()
        {
            return new BitmapImageSource(this);
        }
    }
}
