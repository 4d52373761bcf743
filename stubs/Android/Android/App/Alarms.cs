// Stand-in for the Android platform on this machine: alarms and notifications, recorded for the host to show and deliver; an alarm goes off when the phone's clock passes its time, a pending intent is sent as the system sends it.
using Android.Content;

namespace Android.App;

public class AlarmManager : Java.Lang.Object
{
    private readonly List<(AlarmType Type, long TriggerAtMillis, PendingIntent Operation)> alarms = new();

    public IReadOnlyList<(AlarmType Type, long TriggerAtMillis, PendingIntent Operation)> Alarms => alarms;

    public void Set(AlarmType type, long triggerAtMillis, PendingIntent operation)
    {
        Cancel(operation);
        alarms.Add((type, triggerAtMillis, operation));
    }

    public void Cancel(PendingIntent operation) => alarms.RemoveAll(a => a.Operation == operation);

    // The phone's clock moved from one time to a later one: each alarm whose time it passed goes off once, the earliest first.
    internal void GoOff(long fromMillis, long toMillis)
    {
        foreach (var alarm in alarms.Where(a => a.TriggerAtMillis > fromMillis && a.TriggerAtMillis <= toMillis).OrderBy(a => a.TriggerAtMillis).ToList())
        {
            alarms.Remove(alarm);
            alarm.Operation.Send();
        }
    }
}

public enum AlarmType
{
    RtcWakeup = 0,
    Rtc = 1,
}

public class NotificationManager : Java.Lang.Object
{
    private readonly Dictionary<string, NotificationChannel> channels = new();
    private readonly Dictionary<int, Notification> notifications = new();

    public IReadOnlyDictionary<int, Notification> Notifications => notifications;

    // The person allowed notifications when the app holds the permission to post them.
    public bool AreNotificationsEnabled() => ActivityThread.IsGranted(Android.Manifest.Permission.PostNotifications);

    public NotificationChannel GetNotificationChannel(string channelId) => channels.GetValueOrDefault(channelId);

    public void CreateNotificationChannel(NotificationChannel channel) => channels[channel.Id] = channel;

    public void DeleteNotificationChannel(string channelId) => channels.Remove(channelId);

    public void Notify(int id, Notification notification) => notifications[id] = notification;

    internal void Cancel(int id) => notifications.Remove(id);
}

public class NotificationChannel : Java.Lang.Object
{
    public NotificationChannel(string id, string name, NotificationImportance importance)
    {
        Id = id;
        Name = name;
    }

    public string Id { get; }

    public string Name { get; }

    public string Description { get; set; }
}

public enum NotificationImportance
{
    Default = 3,
    High = 4,
}

// What a notification shows, and the intent it starts when tapped.
public class Notification : Java.Lang.Object
{
    public Notification(string title, string text, PendingIntent contentIntent, bool autoCancel)
    {
        Title = title;
        Text = text;
        ContentIntent = contentIntent;
        AutoCancel = autoCancel;
    }

    public string Title { get; }

    public string Text { get; }

    public PendingIntent ContentIntent { get; }

    // Whether tapping it takes it away.
    public bool AutoCancel { get; }
}

// An intent the system fires later for the app: the same kind, request code and target give the same pending intent.
public sealed class PendingIntent : Java.Lang.Object
{
    private static readonly List<PendingIntent> live = new();

    private PendingIntent(bool broadcast, int requestCode, Intent intent)
    {
        Broadcast = broadcast;
        RequestCode = requestCode;
        Intent = intent;
    }

    public bool Broadcast { get; }

    public int RequestCode { get; }

    public Intent Intent { get; private set; }

    public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => Get(true, requestCode, intent, flags);

    public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => Get(false, requestCode, intent, flags);

    public void Cancel() => live.Remove(this);

    // The system sends it: a broadcast reaches its receiver, an activity starts (in the app's task, as from outside an activity).
    internal void Send()
    {
        if (Broadcast)
        {
            ActivityThread.SendBroadcast(Intent);
        }
        else
        {
            ActivityThread.StartActivity(Intent.AddFlags(ActivityFlags.NewTask), null, -1);
        }
    }

    // A new app process starts with none.
    internal static void Clear() => live.Clear();

    private static PendingIntent Get(bool broadcast, int requestCode, Intent intent, PendingIntentFlags flags)
    {
        var existing = live.FirstOrDefault(p => p.Broadcast == broadcast && p.RequestCode == requestCode && p.Intent.Component == intent.Component);
        if (existing != null)
        {
            if (flags.HasFlag(PendingIntentFlags.UpdateCurrent))
            {
                existing.Intent = intent;
            }

            return existing;
        }

        if (flags.HasFlag(PendingIntentFlags.NoCreate))
        {
            return null;
        }

        var created = new PendingIntent(broadcast, requestCode, intent);
        live.Add(created);
        return created;
    }
}

[Flags]
public enum PendingIntentFlags
{
    NoCreate = 0x20000000,
    UpdateCurrent = 0x08000000,
    Immutable = 0x04000000,
}
