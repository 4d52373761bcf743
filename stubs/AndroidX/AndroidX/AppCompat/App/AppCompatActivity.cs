// Stand-in for AndroidX on this machine: an activity with a support action bar, which a Toolbar of its layout can be.
using AndroidX.Fragment.App;

namespace AndroidX.AppCompat.App;

public partial class AppCompatActivity : FragmentActivity
{
    public ActionBar SupportActionBar { get; private set; }

    // Finishes the activity; with no shared-element transition here, at once.
    public void SupportFinishAfterTransition() => Finish();

    // The toolbar shows the action bar's title and the activity's options menu.
    public void SetSupportActionBar(AndroidX.AppCompat.Widget.Toolbar toolbar)
    {
        SupportActionBar = toolbar == null ? null : new ActionBar(toolbar);
        if (toolbar != null)
        {
            toolbar.Activity = this;
        }
    }
}
