/*
 * Converts between dp and pixels using the display density, and makes one phrase inside a
 * TextView's text clickable.
 */
using Android.Content;
using Android.Text;
using Android.Text.Method;
using Android.Views;
using Android.Widget;
using System;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Utils
{
    public static class ViewUtils
    {
        public static float DpToPx(Context context, float dp)
        {
            // With density 2.0, 16 dp gives 32 px; PxToDp divides by the same factor to convert
            // back.
            return dp * context.Resources.DisplayMetrics.Density;
        }

        public static float PxToDp(Context context, float px)
        {
            return px / context.Resources.DisplayMetrics.Density;
        }

        public static void SetTextWithLink(this TextView textview, string text, string linkPlaceHolder, Action<View> onClickAction)
        {
            var spannedClickableSpan = new ActionClickableSpan
            {
                OnClickAction = (view) =>
                {
                    // Pending input on the view, such as a queued long press, is dropped before
                    // the callback runs.
                    view.CancelPendingInputEvents();
                    onClickAction?.Invoke(view);
                },
                UpdateDrawStateAction = (paint) =>
                {
                    paint.UnderlineText = true;
                }
            };

            // The search ignores case in the current culture; only the first match becomes the
            // link, and its text stays as written.
            int urlStartPosition = text.IndexOf(linkPlaceHolder, StringComparison.CurrentCultureIgnoreCase);
            int urlEndPosition = urlStartPosition + linkPlaceHolder.Length;

            var ss = new SpannableString(text);
            // If the placeholder is absent, IndexOf returns -1 and the text is shown without a
            // link.
            if (urlStartPosition >= 0)
                ss.SetSpan(spannedClickableSpan, urlStartPosition, urlEndPosition, SpanTypes.ExclusiveExclusive);

            textview.TextFormatted = ss;

            // Without LinkMovementMethod the TextView does not pass taps to the span.
            textview.MovementMethod = LinkMovementMethod.Instance;
        }
    }
}
