// Stand-in for the Android platform on this machine: a view showing a text.
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Widget;

public partial class TextView : View
{
    public TextView(Context context) : base(context)
    {
    }

    public TextView(Context context, IAttributeSet attrs) : base(context, attrs)
    {
    }

    public string Text { get; set; }
}
