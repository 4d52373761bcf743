using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Postcard.Mobile.Client.Sydatia.Android.Helpers.Animations;

namespace Postcard.Mobile.Client.Sydatia.Android.Helpers;

/// <summary>
/// The animations the views of the app run.
/// </summary>
public static class AnimationHelpers
{
    public static Animation FadeInAnimation(long duration) => new AlphaAnimation(0f, 1f) { Duration = duration };

    public static Animation FadeOutAnimation(long duration) => new AlphaAnimation(1f, 0f) { Duration = duration };

    /// <summary>
    /// Flips the group over to its child at <paramref name="childIndex"/>: the child shown turns
    /// away to its end angle over the first half of the duration, then the new child shows and
    /// turns in from its start angle to 0 over the second half.
    /// </summary>
    public static void FlipTransition(ViewGroup viewGroup, FlipDirection flipDirection, int childIndex, long duration)
    {
        var toView = viewGroup.GetChildAt(childIndex);
        var fromView = ShownChild(viewGroup);
        if (toView == null || fromView == null || fromView == toView)
        {
            ShowChild(viewGroup, childIndex);
            return;
        }

        var centerY = viewGroup.Height / 2f;
        var flipOut = new FlipAnimation(0f, flipDirection.GetEndDegreeForFirstView(), true, centerY, flipDirection, viewGroup.Width)
        {
            Duration = duration / 2
        };
        var flipIn = new FlipAnimation(flipDirection.GetStartDegreeForSecondView(), flipDirection.GetEndDegreeForSecondView(), false, centerY, flipDirection, viewGroup.Width)
        {
            Duration = duration / 2
        };

        flipOut.AnimationEnd += (_, _) =>
        {
            ShowChild(viewGroup, childIndex);
            toView.StartAnimation(flipIn);
        };
        fromView.StartAnimation(flipOut);
    }

    private static View? ShownChild(ViewGroup viewGroup)
    {
        if (viewGroup is ViewAnimator viewAnimator)
        {
            return viewGroup.GetChildAt(viewAnimator.DisplayedChild);
        }

        for (var i = 0; i < viewGroup.ChildCount; i++)
        {
            if (viewGroup.GetChildAt(i).Visibility == ViewStates.Visible)
            {
                return viewGroup.GetChildAt(i);
            }
        }

        return null;
    }

    // A view animator shows its displayed child only; any other group hides the rest itself.
    private static void ShowChild(ViewGroup viewGroup, int childIndex)
    {
        if (viewGroup is ViewAnimator viewAnimator)
        {
            viewAnimator.DisplayedChild = childIndex;
            return;
        }

        for (var i = 0; i < viewGroup.ChildCount; i++)
        {
            viewGroup.GetChildAt(i).Visibility = i == childIndex ? ViewStates.Visible : ViewStates.Gone;
        }
    }
}
