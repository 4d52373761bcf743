// Stand-in for AndroidX on this machine: the app bar view; as an activity's support action bar it shows its title, the up arrow and the options menu, whose items the host picks through the activity.
using Android.Content;
using Android.Util;
using Android.Views;

namespace AndroidX.AppCompat.Widget;

public class Toolbar : ViewGroup
{
    private string title;

    public Toolbar(Context context) : base(context)
    {
    }

    public Toolbar(Context context, IAttributeSet attrs) : base(context, attrs)
    {
    }

    public string Title
    {
        get => title;
        set => SetAndNotify(ref title, value);
    }

    public bool ShowsHomeAsUp { get; internal set; }

    // The activity whose action bar this is.
    public Android.App.Activity Activity { get; internal set; }

    // Unless its layout fixes it, an app bar is the action bar's height (56dp).
    protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
    {
        var height = MeasureSpec.GetMode(heightMeasureSpec) == MeasureSpecMode.Exactly ? MeasureSpec.GetSize(heightMeasureSpec) : (int)(56 * Resources.DisplayMetrics.Density);
        base.OnMeasure(widthMeasureSpec, MeasureSpec.MakeMeasureSpec(height, MeasureSpecMode.Exactly));
    }

    protected override void OnLayout(bool changed, int l, int t, int r, int b) => LayoutChildrenAtMargins();
}
