// Stand-in for the Android platform on this machine: a text view the person types into; the host sets its Text, which raises the text-change events.
using Android.Content;
using Android.Util;

namespace Android.Widget;

public partial class EditText : TextView
{
    public EditText(Context context) : base(context)
    {
    }

    public EditText(Context context, IAttributeSet attrs) : base(context, attrs)
    {
    }
}
