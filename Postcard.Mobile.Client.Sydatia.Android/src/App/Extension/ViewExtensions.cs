/*
 * Helpers that run code on a view's ViewTreeObserver events. DoOnPreDraw runs a callback once
 * before the next draw. DoOnGlobalLayout runs a callback on every layout pass, or only on the
 * first one if asked, through a Java listener object.
 */
using Android.Graphics;
using Android.Views;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Extension;

public static class ViewExtensions
{
    public static void DoOnPreDraw(this View view, Func<bool> doOnPreDraw)
    {
        view.ViewTreeObserver!.PreDraw += OnPreDraw;
        return;

        void OnPreDraw(object sender, ViewTreeObserver.PreDrawEventArgs args)
        {
            // The handler removes itself first, so the callback runs once only.
            view.ViewTreeObserver.PreDraw -= OnPreDraw;
            // The callback's result becomes the listener's return value: true lets this frame
            // draw, false cancels it.
            args.Handled = doOnPreDraw();
        }
    }

    public static void DoOnGlobalLayout(this View view, Action doOnGlobalLayout, bool removeAfterFirstExecution = false)
    {
        // The variable is declared before it is assigned so the lambda can capture it and remove
        // this same listener.
        OnGlobalLayoutListener onGlobalLayoutListener = null;
        
        onGlobalLayoutListener = new OnGlobalLayoutListener
        {
            DoOnGlobalLayout = () =>
            {
                if (removeAfterFirstExecution)
                {
                    // Removal comes before the callback, so a callback that triggers another
                    // layout does not run again.
                    view.ViewTreeObserver!.RemoveOnGlobalLayoutListener(onGlobalLayoutListener);
                }
                
                doOnGlobalLayout();
            }
        };
        view.ViewTreeObserver!.AddOnGlobalLayoutListener(onGlobalLayoutListener);
    }

    /// <summary>
    /// Derives from Java.Lang.Object because a managed class must be a Java peer to implement an
    /// Android listener interface.
    /// </summary>
    public class OnGlobalLayoutListener: Java.Lang.Object, ViewTreeObserver.IOnGlobalLayoutListener
    {
        public Action DoOnGlobalLayout { get; set; }
        
        public void OnGlobalLayout()
        {
            DoOnGlobalLayout();
        }
    }
}
