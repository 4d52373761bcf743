/*
 * Converts angles between degrees and radians by scaling with the ratio pi to 180.
 */
using System;


namespace Quaritro.Xamarin.PhotoEditor.Helpers
{
    public static class Conversion
    {
        public static double DegreesToRadians(double degrees)
        {
            // For example, 90 degrees yields about 1.5708.
            return (degrees * Math.PI / 180);
        }

        public static double RadiansToDegrees(double radians)
        {
            return (radians * 180 / Math.PI);
        }

    }
}
