/*
 * Gives the rotation angles for a two-view card flip: the first view turns to its end angle, and
 * the second turns from its start angle to 0.
 */
namespace Postcard.Mobile.Client.Sydatia.Android.Helpers;

public static class FlipDirectionExtensions
{
    public static float GetStartDegreeForSecondView(this FlipDirection flipDirection) =>
        flipDirection switch
        {
            FlipDirection.LeftRight => 270f - 360,
            FlipDirection.RightLeft => 90,
            _ => 0f,
        };

    public static float GetEndDegreeForFirstView(this FlipDirection flipDirection) =>
        flipDirection switch
        {
            FlipDirection.LeftRight => 90,
            FlipDirection.RightLeft => 270f - 360,
            _ => 0f,
        };

    public static float GetEndDegreeForSecondView(this FlipDirection flipDirection) => 0f;
}
