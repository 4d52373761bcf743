// Stand-in for the Android platform on this machine: a spinning wheel telling the person to wait (shown or hidden through its visibility), or a bar showing progress.
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Widget;

public partial class ProgressBar : View
{
    public ProgressBar(Context context) : base(context)
    {
    }

    public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs)
    {
    }
}
