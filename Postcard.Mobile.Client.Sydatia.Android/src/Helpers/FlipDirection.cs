/*
 * The two directions a flip can run: left to right or right to left.
 */
namespace Postcard.Mobile.Client.Sydatia.Android.Helpers;

public enum FlipDirection
{
    LeftRight,
    RightLeft
}
