// Stand-in for the Android platform on this machine: the matrix operations of animations and image rotation: a pre-translation, a rotation set anew, and the whole matrix a camera gives.
using SkiaSharp;

namespace Android.Graphics;

public partial class Matrix
{
    public bool PreTranslate(float dx, float dy)
    {
        Native = Native.PreConcat(SKMatrix.CreateTranslation(dx, dy));
        return true;
    }

    // Replaces the matrix by a rotation about the origin.
    public void SetRotate(float degrees) => Native = SKMatrix.CreateRotationDegrees(degrees);

    internal void Set(SKMatrix matrix) => Native = matrix;
}
