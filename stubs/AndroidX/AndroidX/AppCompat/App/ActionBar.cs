// Stand-in for AndroidX on this machine: the bar at the top of an activity, drawn by its Toolbar.
namespace AndroidX.AppCompat.App;

public class ActionBar : Java.Lang.Object
{
    private readonly AndroidX.AppCompat.Widget.Toolbar toolbar;

    internal ActionBar(AndroidX.AppCompat.Widget.Toolbar toolbar)
    {
        this.toolbar = toolbar;
    }

    public string Title
    {
        get => toolbar.Title;
        set => toolbar.Title = value;
    }

    // The up arrow (android.R.id.home) shows in the toolbar.
    public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) => toolbar.ShowsHomeAsUp = showHomeAsUp;

    public void SetDisplayShowHomeEnabled(bool showHome)
    {
    }
}
