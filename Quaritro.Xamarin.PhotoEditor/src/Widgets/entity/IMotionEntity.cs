/*
 * Declares an Android canvas entity that can be scaled, rotated, translated, hit-tested, drawn
 * with a given Paint and released. It raises Change with update event args.
 */
using Android.Graphics;

namespace Quaritro.Xamarin.PhotoEditor.Widgets.entity;

public interface IMotionEntity {
    event EventHandler<MotionEntityUpdateEventArgs> Change;

    string Id {
        get;
    }
    
    float Angle { get; set; }

    void SetScale(float scale);

    void Draw(Canvas canvas, Paint paint);

    void Rotate(float rotationAngle);
 
    void Translate(float deltaX, float deltaY);

    /// <summary>
    /// If width and height are left out, each defaults to 1f.
    /// </summary>
    bool PointInLayerRect(PointF pointF, float width=1f, float height=1f);
    
    bool Editable { get; set; }

    void Release();
}
