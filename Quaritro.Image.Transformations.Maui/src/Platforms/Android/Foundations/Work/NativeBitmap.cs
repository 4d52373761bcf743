using System;
using Android.Graphics;
using Quaritro.Image.Transformations.Maui.Foundations.Transformations;

namespace Quaritro.Image.Transformations.Maui.Platforms.Android.Foundations.Work
{
    /// <summary>
    /// An Android bitmap seen as an <see cref="IBitmap"/>. Two of them are equal when they wrap the
    /// same bitmap; disposing one recycles and disposes that bitmap.
    /// </summary>
    public sealed class NativeBitmap : IBitmap, IDisposable
    {
        public NativeBitmap(Bitmap native)
        {
            Native = native;
        }

        public Bitmap Native { get; }

        public int Width => Native.Width;

        public int Height => Native.Height;

        public override bool Equals(object obj) => obj is NativeBitmap other && ReferenceEquals(Native, other.Native);

        public override int GetHashCode() => Native.GetHashCode();

        public void Dispose()
        {
            if (!Native.IsRecycled)
            {
                Native.Recycle();
            }
            Native.Dispose();
        }
    }
}
