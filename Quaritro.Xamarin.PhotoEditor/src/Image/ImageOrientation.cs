/*
 * The members take the implicit values 0 to 7 in order, so Up is 0 and is the default value.
 */
namespace Quaritro.Xamarin.PhotoEditor.Image
{
    /// <summary>Specifies the client-portion rotation of a bitmap or ExifOrientation.</summary>
    public enum ImageOrientation
    {
        Up,
        Down,
        Left,
        Right,
        UpMirrored,
        DownMirrored,
        LeftMirrored,
        RightMirrored,
    }
}
