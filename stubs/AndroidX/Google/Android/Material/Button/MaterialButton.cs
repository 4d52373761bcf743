// Stand-in for Google Material on this machine: a Material-styled button, a plain button here.
using Android.Content;
using Android.Util;

namespace Google.Android.Material.Button;

public class MaterialButton : global::Android.Widget.Button
{
    public MaterialButton(Context context) : base(context)
    {
    }

    public MaterialButton(Context context, IAttributeSet attrs) : base(context, attrs)
    {
    }
}
