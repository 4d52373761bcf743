// Stand-in for AndroidX on this machine: posts notifications through the system's NotificationManager.
using Android.App;
using Android.Content;

namespace AndroidX.Core.App;

public class NotificationManagerCompat : Java.Lang.Object
{
    private readonly NotificationManager manager;

    private NotificationManagerCompat(Context context)
    {
        manager = (NotificationManager)context.GetSystemService(Context.NotificationService);
    }

    public static NotificationManagerCompat From(Context context) => new(context);

    public bool AreNotificationsEnabled() => manager.AreNotificationsEnabled();

    public void Notify(int id, Notification notification) => manager.Notify(id, notification);
}

public class NotificationCompat : Java.Lang.Object
{
    public class Builder : Java.Lang.Object
    {
        private string title;
        private string text;
        private PendingIntent contentIntent;
        private bool autoCancel;

        public Builder(Context context, string channelId)
        {
        }

        /// <summary>
        /// The icon is ignored in this stub; AndroidX sets it as the notification's small icon.
        /// </summary>
        public Builder SetSmallIcon(int icon) => this;

        public Builder SetContentTitle(string title)
        {
            this.title = title;
            return this;
        }

        public Builder SetContentText(string text)
        {
            this.text = text;
            return this;
        }

        /// <summary>
        /// The priority is ignored in this stub; AndroidX keeps it on the notification.
        /// </summary>
        public Builder SetPriority(int priority) => this;

        public Builder SetAutoCancel(bool autoCancel)
        {
            this.autoCancel = autoCancel;
            return this;
        }

        public Builder SetContentIntent(PendingIntent intent)
        {
            contentIntent = intent;
            return this;
        }

        public Notification Build() => new(title, text, contentIntent, autoCancel);
    }
}
