// Stand-in for the Android platform on this machine: a span that makes its range of a text a link: clicked with the text view it sits in, drawn underlined.
using Android.Views;

namespace Android.Text.Style;

public abstract class ClickableSpan : Java.Lang.Object
{
    public abstract void OnClick(View widget);

    public virtual void UpdateDrawState(TextPaint ds)
    {
        ds.UnderlineText = true;
    }
}
