// Stand-in for the Android platform on this machine: a text view the person types into; the host sets its Text, which raises the text-change events.
using Android.Content;
using Android.Util;

namespace Android.Widget;

public partial class EditText : TextView
{
    // As on Android, a field takes the finger's focus (and so typing) unless the app says otherwise.
    public EditText(Context context) : base(context)
    {
        FocusableInTouchMode = true;
    }

    public EditText(Context context, IAttributeSet attrs) : base(context, attrs)
    {
        FocusableInTouchMode = true;
    }
}
