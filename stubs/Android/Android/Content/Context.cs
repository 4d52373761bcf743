// Stand-in for the Android platform on this machine: the context views and services are made in; every context of the app shares the one app the host runs.
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.Util;

namespace Android.Content;

public abstract partial class Context : Java.Lang.Object
{
    public const string AlarmService = "alarm";
    public const string NotificationService = "notification";

    protected Context()
    {
    }

    protected Context(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer)
    {
    }

    public virtual ContentResolver ContentResolver { get; } = new();

    public virtual Context ApplicationContext => Application.Context;

    public string PackageName => ActivityThread.Manifest.Package;

    public PackageManager PackageManager { get; } = new();

    public virtual Resources Resources => Resources.System;

    // The app's cache folder (the device's, under its folder).
    public Java.IO.File CacheDir => new(Path.GetTempPath());

    public int GetColor(int id) => Resources.GetColor(id);

    public string GetText(int resId) => Resources.GetString(resId);

    // The layout inflater is this context's own; the other services are the app's.
    public Java.Lang.Object GetSystemService(string name) => name == LayoutInflaterService ? Android.Views.LayoutInflater.From(this) : ActivityThread.GetSystemService(name);

    public Android.Content.PM.Permission CheckSelfPermission(string permission)
        => ActivityThread.IsGranted(permission) ? Android.Content.PM.Permission.Granted : Android.Content.PM.Permission.Denied;

    public TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs, int defStyleAttr, int defStyleRes) => new(Resources, set, attrs);

    // Starts the activity the intent names, as the system does: after the current message.
    public virtual void StartActivity(Intent intent) => ActivityThread.StartActivity(intent, null, -1);
}
