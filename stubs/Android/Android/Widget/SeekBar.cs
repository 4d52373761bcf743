// Stand-in for the Android platform on this machine: a progress bar with a thumb a person can drag; here its progress is set by the app.
using Android.Content;
using Android.Util;

namespace Android.Widget;

public class SeekBar : ProgressBar
{
    public SeekBar(Context context) : base(context)
    {
    }

    public SeekBar(Context context, IAttributeSet attrs) : base(context, attrs)
    {
    }

    public int KeyProgressIncrement { get; set; }
}
