// Stand-in for the Android platform on this machine: Java's math functions, from .NET's.
namespace Java.Lang;

public static class Math
{
    public static double Atan2(double y, double x) => System.Math.Atan2(y, x);

    public static float Abs(float a) => System.Math.Abs(a);

    public static int Min(int a, int b) => System.Math.Min(a, b);
}
