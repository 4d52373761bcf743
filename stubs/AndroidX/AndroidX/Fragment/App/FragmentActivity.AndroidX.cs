// Stand-in for AndroidX on this machine: the activity's registry of requests for results, which takes the results and permission answers that are its own before the activity's code sees the others; OnAttachFragment for its fragments, and back popping its fragments' back stack.
using Android.App;
using Android.Content;
using Android.Content.PM;
using AndroidX.Activity.Result;

namespace AndroidX.Fragment.App;

public partial class FragmentActivity
{
    private ActivityResultRegistry activityResultRegistry;

    internal ActivityResultRegistry ActivityResultRegistry => activityResultRegistry ??= new ActivityResultRegistry();

    public virtual void OnAttachFragment(Fragment fragment)
    {
    }

    // Back first pops the fragments' back stack, as AndroidX's back dispatcher does.
    public override void OnBackPressed()
    {
        if (!SupportFragmentManager.PopBackStackImmediate())
        {
            base.OnBackPressed();
        }
    }

    protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
    {
        if (!ActivityResultRegistry.DispatchResult(requestCode, resultCode, data))
        {
            base.OnActivityResult(requestCode, resultCode, data);
        }
    }

    public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
    {
        if (!ActivityResultRegistry.DispatchPermissionsResult(requestCode, permissions, grantResults))
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }
    }
}
