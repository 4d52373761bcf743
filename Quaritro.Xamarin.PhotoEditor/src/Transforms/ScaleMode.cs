/*
 * Sets how content is sized into a target: stretch, fit, fill or minimum size.
 */
namespace Quaritro.Xamarin.PhotoEditor.Transforms
{
    public enum ScaleMode
    {
        ScaleToFill,
        AspectFit,
        AspectFill,
        MinimumSize,
        AspectFitOrSmaller = AspectFit
    }

}
