/*
 * A motion entity that draws a bitmap through the inherited matrix; its size is the bitmap's pixel
 * size, or zero when no bitmap is set.
 */
using Android.Graphics;

namespace Quaritro.Xamarin.PhotoEditor.Widgets.entity
{
  public class ImageEntity : RectFMotionEntity
  {
    public Bitmap Bitmap { get; set; }

    public override float Width
    {
      get
      {
        return this.Bitmap?.Width ?? 0;
      }
    }

    public override float Height
    {
      get
      {
        return this.Bitmap?.Height ?? 0;
      }
    }

    protected override void DrawContent(Canvas canvas, Paint paint)
    {
      canvas.DrawBitmap(this.Bitmap, this.Matrix, paint);
    }

    public ImageEntity(Bitmap bitmap)
    {
      this.Bitmap = bitmap;
    }
  }
}
