// Stand-in for the Android platform on this machine: what an animation does to its view at a moment: a matrix for its place and shape.
namespace Android.Views.Animations;

public class Transformation : Java.Lang.Object
{
    public Graphics.Matrix Matrix { get; } = new();

    internal void Clear() => Matrix.Reset();
}
