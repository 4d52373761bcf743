// Stand-in for the Android platform on this machine: a camera looking at the screen from 576 pixels in front of it (8 inches at 72 points): rotations turn the screen's plane in 3D, and its matrix projects the turned plane back onto the screen.
using System.Numerics;
using SkiaSharp;

namespace Android.Graphics;

public class Camera : Java.Lang.Object
{
    private const float Distance = 576f;

    private readonly Stack<Matrix4x4> saved = new();
    private Matrix4x4 transform = Matrix4x4.Identity;

    public void Save() => saved.Push(transform);

    public void Restore() => transform = saved.Pop();

    // Turns about the vertical axis: a positive angle takes the right side away from the viewer.
    public void RotateY(float deg) => transform = Matrix4x4.CreateRotationY(-deg * MathF.PI / 180f) * transform;

    // A point (x, y) of the screen's plane goes to (x', y', z') and is seen at (x', y') * Distance / (Distance + z').
    public void GetMatrix(Matrix matrix)
    {
        // System.Numerics maps row vectors: (x, y, 0, 1) * transform.
        var m = transform;
        matrix.Set(new SKMatrix(
            m.M11, m.M21, m.M41,
            m.M12, m.M22, m.M42,
            m.M13 / Distance, m.M23 / Distance, 1 + m.M43 / Distance));
    }
}
