// Stand-in for the Android platform on this machine: a box with a label, checked and unchecked by clicks.
using Android.Content;
using Android.Util;

namespace Android.Widget;

public class CheckBox : CompoundButton
{
    public CheckBox(Context context) : base(context)
    {
    }

    public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs)
    {
    }
}
