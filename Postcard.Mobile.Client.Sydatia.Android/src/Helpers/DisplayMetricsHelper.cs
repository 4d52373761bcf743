/*
 * Converts a dp value to pixels by scaling with the display density and rounding to the nearest
 * whole number, for example 1.5 × 11 + 0.5 gives 17.
 */
using Android.Util;

namespace Postcard.Mobile.Client.Sydatia.Android.Helpers;

public static class DisplayMetricsHelper
{
    public static int CalculateDpPixels(this DisplayMetrics density, int wantedPixels)
        => (int)((density.Density * wantedPixels) + 0.5f);
}
