/*
 * Shows or hides a view with a 300 ms fade. The animation is scheduled on the main thread, and the
 * final visibility is set when it ends.
 */
using System;
using Android.Views;
using Android.Views.Animations;
using Xamarin.Essentials;

namespace Postcard.Mobile.Client.Sydatia.Android.Helpers;

public static class ViewHelpers
{
    public static void ToggleVisibility(this View view, bool visible)
    {
        ArgumentNullException.ThrowIfNull(view);

        // Returns early when the view is already in the requested state. Only Visible counts as
        // shown, so a request to hide an Invisible view also returns early.
        if ((!visible && view.Visibility != ViewStates.Visible) ||
            visible && view.Visibility == ViewStates.Visible)
        {
            return;
        }

        var animationDuration = (long)TimeSpan.FromMilliseconds(300).TotalMilliseconds;

        MainThread.BeginInvokeOnMainThread(() =>
        {
            if (visible)
            {
                var animation = AnimationHelpers.FadeInAnimation(animationDuration);
                view.Visibility = ViewStates.Visible;
                animation.AnimationEnd += (_, _) =>
                {
                    view.Visibility = ViewStates.Visible;
                };
                view.StartAnimation(animation);
            }
            else
            {
                var animation = AnimationHelpers.FadeOutAnimation(animationDuration);
                animation.AnimationEnd += (_, _) =>
                {
                    // Uses Gone rather than Invisible, so the hidden view also gives up its layout
                    // space.
                    view.Visibility = ViewStates.Gone;
                };
                view.StartAnimation(animation);
            }
        });
    }
}
