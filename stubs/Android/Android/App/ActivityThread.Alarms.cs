// Stand-in for the Android platform on this machine: the phone's clock (a setting of the phone; the host's own clock is left alone), the app's alarms going off as the clock passes them, broadcasts to the receivers the app declares, and the person tapping a posted notification.
using Android.Content;

namespace Android.App;

public static partial class ActivityThread
{
    // How far the person moved the phone's clock from this host's.
    private static TimeSpan clockOffset;

    // The phone's clock.
    public static DateTimeOffset Now => DateTimeOffset.Now + clockOffset;

    // The notifications the app posted and that are still there, the first posted first.
    public static IReadOnlyList<Notification> Notifications
        => (GetSystemService(Context.NotificationService) as NotificationManager)?.Notifications.Values.ToList() ?? new List<Notification>();

    // The person sets the phone's clock (null: back on this host's); the alarms whose time a later clock passes go off.
    public static void SetClock(DateTimeOffset? time)
    {
        var from = Now;
        clockOffset = time == null ? TimeSpan.Zero : time.Value - DateTimeOffset.Now;
        if (time > from)
        {
            (GetSystemService(Context.AlarmService) as AlarmManager)?.GoOff(from.ToUnixTimeMilliseconds(), time.Value.ToUnixTimeMilliseconds());
        }
    }

    // The person taps a posted notification: it sends its content intent and, when it cancels itself, goes.
    internal static void Tap(Notification notification)
    {
        var manager = (NotificationManager)GetSystemService(Context.NotificationService);
        if (notification.AutoCancel)
        {
            manager.Cancel(manager.Notifications.First(n => n.Value == notification).Key);
        }

        notification.ContentIntent?.Send();
    }

    // After the current message, as Android does: the receiver the app declares for the intent's class gets it.
    internal static void SendBroadcast(Intent intent) => Post(() =>
    {
        if (Manifest != null && intent.Component != null && Manifest.Receivers.Contains(intent.Component))
        {
            ((BroadcastReceiver)Activator.CreateInstance(intent.Component)!).OnReceive(Application, intent);
        }
    });
}
