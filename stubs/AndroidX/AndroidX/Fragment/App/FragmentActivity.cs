// Stand-in for AndroidX on this machine: an activity that hosts fragments; its lifecycle moves its SupportFragmentManager.
using Android.OS;

namespace AndroidX.Fragment.App;

public partial class FragmentActivity : Android.App.Activity
{
    private FragmentManager supportFragmentManager;

    public FragmentManager SupportFragmentManager => supportFragmentManager ??= new FragmentManager(this);

    protected override void OnCreate(Bundle savedInstanceState)
    {
        base.OnCreate(savedInstanceState);
        SupportFragmentManager.MoveHostTo(FragmentState.Created);
    }

    // Fragments get their views once the activity has its content: at start, as AndroidX runs its pending transactions then.
    protected override void OnStart()
    {
        base.OnStart();
        SupportFragmentManager.MoveHostTo(FragmentState.ViewCreated);
        SupportFragmentManager.MoveHostTo(FragmentState.Started);
    }

    protected override void OnResume()
    {
        base.OnResume();
        SupportFragmentManager.MoveHostTo(FragmentState.Resumed);
    }

    protected override void OnPause()
    {
        SupportFragmentManager.MoveHostTo(FragmentState.Started);
        base.OnPause();
    }

    protected override void OnStop()
    {
        SupportFragmentManager.MoveHostTo(FragmentState.ViewCreated);
        base.OnStop();
    }

    protected override void OnDestroy()
    {
        SupportFragmentManager.MoveHostTo(FragmentState.Initializing);
        base.OnDestroy();
    }
}
