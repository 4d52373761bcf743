// Stand-in for the Android platform on this machine: a text view the person clicks.
using Android.Content;
using Android.Util;

namespace Android.Widget;

public class Button : TextView
{
    public Button(Context context) : base(context)
    {
    }

    public Button(Context context, IAttributeSet attrs) : base(context, attrs)
    {
    }
}
