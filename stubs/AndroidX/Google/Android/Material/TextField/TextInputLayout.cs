// Stand-in for Google Material on this machine: a text field's frame around its EditText, with a hint and an error message shown under it.
using Android.Content;
using Android.Util;
using Android.Widget;

namespace Google.Android.Material.TextField;

public class TextInputLayout : LinearLayout
{
    private string hint;
    private string error;

    public TextInputLayout(Context context, IAttributeSet attrs) : base(context, attrs)
    {
    }

    // The field inside the frame.
    public EditText EditText => Enumerable.Range(0, ChildCount).Select(GetChildAt).OfType<EditText>().FirstOrDefault();

    public string Hint
    {
        get => hint;
        set => SetAndNotify(ref hint, value);
    }

    // The message under the field; null hides it.
    public string Error
    {
        get => error;
        set => SetAndNotify(ref error, value);
    }
}
