// Stand-in for the Android platform on this machine: the app process's system side. The host starts the app through it; it creates the Application and the activities, runs their lifecycles on the main looper, keeps the task's back stack, the shown dialogs and the system services.
using System.Reflection;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;

namespace Android.App;

public static partial class ActivityThread
{
    private static readonly List<Activity> stack = new();
    private static readonly List<Dialog> dialogs = new();
    private static readonly List<Intent> externalIntents = new();
    private static readonly Dictionary<string, Java.Lang.Object> services = new();
    private static readonly HashSet<string> grantedPermissions = new();
    private static Graphics.Canvas screen;

    public static AppManifest Manifest { get; private set; }

    public static Application Application { get; private set; }

    // The task's activities, bottom first.
    public static IReadOnlyList<Activity> Activities => stack;

    public static Activity TopActivity => stack.LastOrDefault();

    // The dialogs on screen, the last on top.
    public static IReadOnlyList<Dialog> Dialogs => dialogs;

    // Intents nothing on the phone takes (the store, a phone call...), as another app would get them.
    public static IReadOnlyList<Intent> ExternalIntents => externalIntents;

    // As the phone's screen does before a frame: each window is measured on the screen (a dialog at most the screen) and laid out.
    public static void LayOutWindows()
    {
        var metrics = Resources.System.DisplayMetrics;
        var windows = stack.Select(a => (a.Window.DecorView, true)).Concat(dialogs.Select(d => (d.Window.DecorView, false)));
        foreach (var (decor, fullScreen) in windows.ToList())
        {
            var mode = fullScreen ? Views.MeasureSpecMode.Exactly : Views.MeasureSpecMode.AtMost;
            decor.Measure(Views.View.MeasureSpec.MakeMeasureSpec(metrics.WidthPixels, mode), Views.View.MeasureSpec.MakeMeasureSpec(metrics.HeightPixels, mode));
            decor.Layout(0, 0, decor.MeasuredWidth, decor.MeasuredHeight);
        }
    }

    // As the phone's screen shows a frame: the windows in front (the top activity's, then the dialogs) drawn on a canvas of the screen's.
    internal static void DrawWindows()
    {
        var metrics = Resources.System.DisplayMetrics;
        screen ??= new Graphics.Canvas(Graphics.Bitmap.CreateBitmap(metrics.WidthPixels, metrics.HeightPixels, Graphics.Bitmap.Config.Argb8888));
        var windows = stack.TakeLast(1).Select(a => a.Window.DecorView).Concat(dialogs.Where(d => d.IsShowing).Select(d => d.Window.DecorView));
        foreach (var decor in windows.ToList())
        {
            decor.Draw(new Graphics.Canvas(screen, decor.Width, decor.Height));
        }
    }

    // Starts the app in appFolder (its AndroidManifest.xml and Resources): the Application, then the launcher activity. Call it on the main looper's thread.
    public static void Start(Assembly app, string appFolder)
    {
        stack.Clear();
        dialogs.Clear();
        externalIntents.Clear();
        grantedPermissions.Clear();
        PendingIntent.Clear();
        ResetBrowser();
        Manifest = AppManifest.Read(Path.Combine(appFolder, "AndroidManifest.xml"), app);
        Resources.Load(Path.Combine(appFolder, "Resources"));
        services[Context.AlarmService] = new AlarmManager();
        services[Context.NotificationService] = new NotificationManager();
        var withHandle = Manifest.ApplicationType.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, new[] { typeof(IntPtr), typeof(JniHandleOwnership) });
        Application = (Application)(withHandle?.Invoke(new object[] { IntPtr.Zero, JniHandleOwnership.DoNotTransfer }) ?? Activator.CreateInstance(Manifest.ApplicationType));
        Application.OnCreate();
        StartActivity(new Intent(Application, Manifest.Launcher).AddFlags(ActivityFlags.NewTask), null, -1);
    }

    // Whether the person grants the permissions the app asks for (the host says).
    public static bool GrantsPermissions { get; set; } = true;

    internal static bool IsGranted(string permission) => grantedPermissions.Contains(permission);

    // The person answers the request (as the host set), then the activity hears the answer.
    internal static void RequestPermissions(Activity activity, string[] permissions, int requestCode) => Post(() =>
    {
        var granted = GrantsPermissions;
        if (granted)
        {
            grantedPermissions.UnionWith(permissions);
        }

        activity.OnRequestPermissionsResult(requestCode, permissions, permissions.Select(_ => granted ? Content.PM.Permission.Granted : Content.PM.Permission.Denied).ToArray());
    });

    // The app's process ends: its activities, dialogs and manifest are gone.
    internal static void Stop()
    {
        stack.Clear();
        dialogs.Clear();
        externalIntents.Clear();
        ResetBrowser();
        Manifest = null;
    }

    internal static Java.Lang.Object GetSystemService(string name) => services.TryGetValue(name, out var service) ? service : null;

    // As on Android, the start happens after the current message: the caller goes on first.
    internal static void StartActivity(Intent intent, Activity caller, int requestCode) => Post(() => Launch(intent, caller, requestCode));

    internal static void Finish(Activity activity) => Post(() => Remove(activity));

    internal static void Show(Dialog dialog)
    {
        if (!dialogs.Contains(dialog))
        {
            dialogs.Add(dialog);
        }
    }

    internal static void Hide(Dialog dialog) => dialogs.Remove(dialog);

    private static void Post(Action action) => new Handler(Looper.MainLooper).Post(action);

    private static void Launch(Intent intent, Activity caller, int requestCode)
    {
        // An address one of the app's activities takes (its VIEW intent filter) opens that activity.
        if (intent.Component == null && intent.Action == Intent.ActionView && Manifest.ActivityFor(intent.Data) is { } linked)
        {
            intent.Component = linked;
        }

        if (intent.Component == null || !typeof(Activity).IsAssignableFrom(intent.Component))
        {
            if (!KeepRequest(intent, caller, requestCode) && !OpenBrowser(intent))
            {
                externalIntents.Add(intent);
            }

            return;
        }

        if (!Manifest.Activities.TryGetValue(intent.Component, out var declared))
        {
            throw new ActivityNotFoundException($"Unable to find explicit activity class {intent.Component.FullName}; have you declared this activity in your AndroidManifest.xml?");
        }

        var flags = intent.Flags | (declared.SingleTop ? ActivityFlags.SingleTop : 0);
        if (flags.HasFlag(ActivityFlags.NewTask) && flags.HasFlag(ActivityFlags.ClearTask))
        {
            foreach (var activity in stack.ToList())
            {
                Remove(activity);
            }
        }

        var existing = stack.LastOrDefault(a => a.GetType() == intent.Component);
        if (existing != null && (flags.HasFlag(ActivityFlags.ClearTop) || (flags.HasFlag(ActivityFlags.SingleTop) && existing == TopActivity)))
        {
            foreach (var above in stack.SkipWhile(a => a != existing).Skip(1).Reverse().ToList())
            {
                Remove(above);
            }

            if (flags.HasFlag(ActivityFlags.SingleTop))
            {
                existing.PerformNewIntent(intent);
                return;
            }

            Remove(existing);
        }

        var previous = TopActivity;
        previous?.PerformPause();
        var created = (Activity)Activator.CreateInstance(intent.Component)!;
        created.Attach(intent, caller, requestCode, flags.HasFlag(ActivityFlags.NoHistory) || declared.NoHistory);
        stack.Add(created);
        created.PerformCreate();
        if (created.IsFinishing)
        {
            previous?.PerformRestartIfStopped();
            previous?.PerformResume();
            return;
        }

        created.PerformStart();
        created.PerformResume();
        if (previous != null && stack.Contains(previous))
        {
            previous.PerformStop();
            if (previous.NoHistory)
            {
                Remove(previous);
            }
        }
    }

    // Takes the activity out of the task: the one under it comes back (with the result it asked for) before the finished one is destroyed.
    private static void Remove(Activity activity)
    {
        if (!stack.Contains(activity))
        {
            return;
        }

        var wasTop = activity == TopActivity;
        activity.PerformPause();
        stack.Remove(activity);
        foreach (var dialog in dialogs.Where(d => d.Owner == activity).ToList())
        {
            dialogs.Remove(dialog);
        }

        var next = TopActivity;
        if (wasTop && next != null)
        {
            next.PerformRestartIfStopped();
            if (activity.Caller == next && activity.RequestCode >= 0)
            {
                next.PerformActivityResult(activity.RequestCode, activity.ResultCode, activity.ResultData);
            }

            next.PerformResume();
        }

        activity.PerformStop();
        activity.PerformDestroy();
    }
}
