// Stand-in for the Android platform on this machine: an activity's work for its main thread, the preparing and remaking of its options menu, and the state it would save.
using Android.OS;
using Android.Views;

namespace Android.App;

public partial class Activity
{
    // On the main thread the action runs at once, from another thread it is posted to the main looper.
    public void RunOnUiThread(Action action)
    {
        if (Looper.MyLooper() == Looper.MainLooper)
        {
            action();
        }
        else
        {
            new Handler(Looper.MainLooper).Post(action);
        }
    }

    // Called after OnCreateOptionsMenu each time the menu is made.
    public virtual bool OnPrepareOptionsMenu(IMenu menu) => true;

    // The menu is made anew after the current message, if the activity has made it already.
    public void InvalidateOptionsMenu() => new Handler(Looper.MainLooper).Post(() =>
    {
        if (optionsMenu == null)
        {
            return;
        }

        optionsMenu = new Menu(this);
        OnCreateOptionsMenu(optionsMenu);
        OnPrepareOptionsMenu(optionsMenu);
    });

    // The host never ends an activity to make it again, so nothing asks for its state.
    protected virtual void OnSaveInstanceState(Bundle outState)
    {
    }
}
