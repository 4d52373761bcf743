// Stand-in for the Android platform on this machine: a text view the person clicks; it takes every touch on it, as a button does.
using Android.Content;
using Android.Util;

namespace Android.Widget;

public class Button : TextView
{
    public Button(Context context) : base(context)
    {
        Clickable = true;
    }

    public Button(Context context, IAttributeSet attrs) : base(context, attrs)
    {
        Clickable = true;
    }
}
