// Stand-in for the Android platform on this machine: Java's math functions, from .NET's.
namespace Java.Lang;

public static class Math
{
    public static double Atan2(double y, double x) => System.Math.Atan2(y, x);
}
