// Stand-in for the Android platform on this machine: a screen of the app; ActivityThread creates it from an intent and calls its lifecycle, and its content view hangs in a window the host shows.
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.App;

public partial class Activity : Context
{

    private Menu optionsMenu;

    public Activity()
    {
        Window = new Window(this);
    }

    public virtual Intent Intent { get; set; }

    public Window Window { get; }

    public bool IsFinishing { get; private set; }

    // Whether this is the first activity of its task.
    public bool IsTaskRoot => ActivityThread.Activities.FirstOrDefault() == this;

    public Application Application => App.Application.Context as Application;

    public LayoutInflater LayoutInflater => LayoutInflater.From(this);

    public virtual MenuInflater MenuInflater => new(this);

    // The menu OnCreateOptionsMenu filled, shown in the action bar; null before the activity first resumed.
    public IMenu OptionsMenu => optionsMenu;

    internal Activity Caller { get; private set; }

    internal int RequestCode { get; private set; } = -1;

    internal Result ResultCode { get; private set; } = Result.Canceled;

    internal Intent ResultData { get; private set; }

    internal bool NoHistory { get; private set; }

    internal LifecycleState State { get; private set; }

    public View FindViewById(int id) => Window.DecorView.FindViewById(id);

    public T FindViewById<T>(int id) where T : View => Window.DecorView.FindViewById<T>(id);

    public virtual void SetContentView(int layoutResID)
    {
        Window.DecorView.RemoveAllViews();
        LayoutInflater.Inflate(layoutResID, Window.DecorView, true);
        OnContentChanged();
    }

    public virtual void SetContentView(View view)
    {
        Window.DecorView.RemoveAllViews();
        Window.DecorView.AddView(view);
        OnContentChanged();
    }

    public virtual void OnContentChanged()
    {
    }

    public override void StartActivity(Intent intent) => ActivityThread.StartActivity(intent, this, -1);

    public virtual void StartActivityForResult(Intent intent, int requestCode) => ActivityThread.StartActivity(intent, this, requestCode);

    public void SetResult(Result resultCode) => SetResult(resultCode, null);

    public void SetResult(Result resultCode, Intent data)
    {
        ResultCode = resultCode;
        ResultData = data;
    }

    public virtual void Finish()
    {
        if (IsFinishing)
        {
            return;
        }

        IsFinishing = true;
        ActivityThread.Finish(this);
    }

    public virtual void OnBackPressed() => Finish();

    public virtual bool OnCreateOptionsMenu(IMenu menu) => true;

    public virtual bool OnOptionsItemSelected(IMenuItem item) => false;

    public void RequestPermissions(string[] permissions, int requestCode) => ActivityThread.RequestPermissions(this, permissions, requestCode);

    public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Content.PM.Permission[] grantResults)
    {
    }

    protected virtual void OnCreate(Bundle savedInstanceState)
    {
    }

    protected virtual void OnStart()
    {
    }

    protected virtual void OnRestart()
    {
    }

    protected virtual void OnResume()
    {
    }

    protected virtual void OnPause()
    {
    }

    protected virtual void OnStop()
    {
    }

    protected virtual void OnDestroy()
    {
    }

    protected virtual void OnNewIntent(Intent intent)
    {
    }

    protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data)
    {
    }

    internal void Attach(Intent intent, Activity caller, int requestCode, bool noHistory)
    {
        Intent = intent;
        Caller = caller;
        RequestCode = requestCode;
        NoHistory = noHistory;
    }

    internal void PerformCreate()
    {
        // The saved state is always null in this stub. Android passes the Bundle from
        // OnSaveInstanceState when it remakes an activity.
        OnCreate(null);
        State = LifecycleState.Created;
    }

    internal void PerformStart()
    {
        OnStart();
        State = LifecycleState.Started;
    }

    internal void PerformRestartIfStopped()
    {
        if (State != LifecycleState.Stopped)
        {
            return;
        }

        OnRestart();
        PerformStart();
    }

    // The options menu is made the first time the activity comes to the front.
    internal void PerformResume()
    {
        if (State == LifecycleState.Resumed)
        {
            return;
        }

        OnResume();
        State = LifecycleState.Resumed;
        ActivityThread.Application?.DispatchActivityResumed(this);
        if (!Window.DecorView.IsAttachedToWindow)
        {
            Window.DecorView.DispatchAttachedToWindow();
        }

        if (optionsMenu == null)
        {
            optionsMenu = new Menu(this);
            // The result is ignored here, so the menu is kept even when OnCreateOptionsMenu
            // returns false. Android does not show the menu in that case.
            OnCreateOptionsMenu(optionsMenu);
            OnPrepareOptionsMenu(optionsMenu);
        }
    }

    internal void PerformPause()
    {
        if (State != LifecycleState.Resumed)
        {
            return;
        }

        OnPause();
        State = LifecycleState.Paused;
    }

    internal void PerformStop()
    {
        if (State is LifecycleState.Stopped or LifecycleState.Destroyed)
        {
            return;
        }

        OnStop();
        State = LifecycleState.Stopped;
    }

    internal void PerformDestroy()
    {
        // Any destroy sets IsFinishing in this stub. On Android it is true only after Finish, not
        // when the system destroys the activity on its own.
        IsFinishing = true;
        OnDestroy();
        State = LifecycleState.Destroyed;
        Window.DecorView.DispatchDetachedFromWindow();
    }

    internal void PerformNewIntent(Intent intent)
    {
        var resumed = State == LifecycleState.Resumed;
        PerformPause();
        OnNewIntent(intent);
        PerformRestartIfStopped();
        if (resumed || this == ActivityThread.TopActivity)
        {
            PerformResume();
        }
    }

    internal void PerformActivityResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);

    internal enum LifecycleState
    {
        Initialized,
        Created,
        Started,
        Resumed,
        Paused,
        Stopped,
        Destroyed,
    }
}

public enum Result
{
    Canceled = 0,
    Ok = -1,
}
