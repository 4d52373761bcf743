/*
 * Update data for motion entities: a rotation angle, plus a position, font size and text for
 * point-based entities.
 */
using System;

namespace Quaritro.Xamarin.PhotoEditor.Widgets.entity
{
  public class MotionEntityUpdateEventArgs : EventArgs
  {
    public float Angle { get; set; }
  }

  public class PointFMotionEntityUpdateEventArgs : MotionEntityUpdateEventArgs
  {
    public System.Drawing.PointF PointF { get; set; }

    public float FontSize { get; set; }

    public string Text { get; set; }
  }
}
