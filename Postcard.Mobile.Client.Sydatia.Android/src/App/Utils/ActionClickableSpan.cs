/*
 * Clickable text span whose click handling and drawing style come from delegates; either delegate
 * may be null, in which case that step does nothing.
 */
using System;
using Android.Text;
using Android.Text.Style;
using Android.Views;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Utils
{
    public class ActionClickableSpan : ClickableSpan
    {
        public Action<View> OnClickAction { get; set; }
        public Action<TextPaint> UpdateDrawStateAction { get; set; }

        public override void OnClick(View widget)
        {
            OnClickAction?.Invoke(widget);
        }

        public override void UpdateDrawState(TextPaint ds)
        {
            // The base styling runs first, so the delegate can override its link color or
            // underline.
            base.UpdateDrawState(ds);
            UpdateDrawStateAction?.Invoke(ds);
        }
    }
}
