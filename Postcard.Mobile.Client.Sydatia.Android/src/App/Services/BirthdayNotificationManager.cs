/*
 * Schedules and cancels birthday reminder alarms that fire BirthdayNotificationReceiver
 * broadcasts, and owns the notification channel. Each contact's PendingIntent uses a request code
 * that is a stable hash of "bday-" plus the contact id. This lets CancelNotification rebuild a
 * matching PendingIntent from the id alone. ScheduleNotification computes the next occurrence of
 * the birthday at the configured delivery time minus the lead time. The constructor creates the
 * channel when it does not exist yet.
 */
using System;
using Android.App;
using Android.Content;
using Microsoft.Extensions.Logging;
using Postcard.Mobile.Client.Sydatia.Android.App.BroadcastReceivers;
using Postcard.Mobile.Client.Sydatia.Core.Models;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using BirthdayNotificationConstants = Postcard.Mobile.Client.Sydatia.Core.Constants.BirthdayNotification;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Services
{
    public class BirthdayNotificationManager : IBirthdayNotificationManager
    {
        public static readonly string ChannelId = "birthday_notification_channel";

        public BirthdayNotificationManager()
        {
            CreateNotificationChannelIfNeeded();
        }

        /// <summary>
        /// Taken from the application singleton on each access, so it does not depend on any
        /// activity.
        /// </summary>
        private static Context Context => PostcardApplication.Instance.ApplicationContext!;

        public void ScheduleNotification(
            BirthdayNotification birthdayNotification,
            TimeSpan notificationLeadTime)
        {
            var birthdayIntent = new Intent(Context, typeof(BirthdayNotificationReceiver));
            // These extras go to BirthdayNotificationReceiver, with the birthday sent as Unix
            // epoch milliseconds.
            birthdayIntent.PutExtra("contactId", birthdayNotification.Id);
            birthdayIntent.PutExtra("firstName", birthdayNotification.FirstName);
            birthdayIntent.PutExtra("lastName", birthdayNotification.LastName);
            var birthdayUnixTime = new DateTimeOffset(birthdayNotification.Birthday).ToUnixTimeMilliseconds();
            birthdayIntent.PutExtra("birthday", birthdayUnixTime);

            // CancelNotification builds the same key, so both methods produce the same request
            // code for a given contact id.
            var requestCode = GetStableRequestCode($"bday-{birthdayNotification.Id}");

            var pendingIntent = PendingIntent.GetBroadcast(
                Context,
                requestCode,
                birthdayIntent,
                PendingIntentFlags.Immutable);

            if (pendingIntent is null)
            {
                return;
            }

            var manager = (AlarmManager?)Context.GetSystemService(Context.AlarmService);

            var notificationHour = BirthdayNotificationConstants.DeliveryTime;

            var currentDate = DateTime.UtcNow;
            var currentYear = currentDate.Year;

            // The day is clamped to this year's month length, so a 29 February birthday becomes 28
            // February in a non-leap year.
            var notificationDateInCurrentYear = new DateTime(
                currentYear,
                birthdayNotification.Birthday.Month,
                Math.Min(
                    birthdayNotification.Birthday.Day,
                    DateTime.DaysInMonth(currentYear, birthdayNotification.Birthday.Month)),
                notificationHour.Hour,
                notificationHour.Minute,
                notificationHour.Second);

            // Only whole days of the lead time count, so 36 hours subtracts one day. With a 3-day
            // lead, a birthday on the 28th is scheduled for the 25th at the delivery time.
            var notificationUtcDateInCurrentYear = notificationDateInCurrentYear
               .AddDays(-notificationLeadTime.Days);

            var currentTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            // DateTimeOffset reads this unspecified-kind DateTime as local time when converting it
            // to epoch milliseconds.
            var unixTime = new DateTimeOffset(notificationUtcDateInCurrentYear).ToUnixTimeMilliseconds();

            // Once this year's moment has passed, the alarm moves to the same clamped day one year
            // later, again minus the lead days.
            if (currentTime > unixTime)
            {
                var notificationDateInNextYear = notificationDateInCurrentYear.AddYears(1);
                var notificationUtcDateInNextYear = notificationDateInNextYear.AddDays(-notificationLeadTime.Days);
                unixTime = new DateTimeOffset(notificationUtcDateInNextYear).ToUnixTimeMilliseconds();
            }

            // AlarmType.Rtc uses wall-clock time and does not wake a sleeping device. Setting an
            // alarm with an equal PendingIntent replaces the previous one, so rescheduling moves a
            // contact's alarm.
            manager?.Set(AlarmType.Rtc, unixTime, pendingIntent);
        }

        public void CancelNotification(string contactId)
        {
            var birthdayIntent = new Intent(Context, typeof(BirthdayNotificationReceiver));

            var requestCode = GetStableRequestCode($"bday-{contactId}");

            // NoCreate returns null instead of creating a PendingIntent when none matches.
            // Matching ignores extras, so this intent without them still finds the scheduled one.
            var pendingIntent = PendingIntent.GetBroadcast(
                Context,
                requestCode,
                birthdayIntent,
                PendingIntentFlags.NoCreate | PendingIntentFlags.Immutable);

            if (pendingIntent is null)
            {
                return;
            }

            var manager = (AlarmManager?)Context.GetSystemService(Context.AlarmService);
            manager?.Cancel(pendingIntent);
            // Cancelling the PendingIntent itself means a later NoCreate lookup for this contact
            // finds nothing.
            pendingIntent.Cancel();
        }

        public void CancelAllNotifications()
        {
            var manager = (NotificationManager?)Context.GetSystemService(Context.NotificationService);

            // Deletes the birthday channel, and the constructor recreates it the next time a
            // manager is built.
            manager?.DeleteNotificationChannel(ChannelId);
        }

        /// <summary>
        /// Deterministic string hash that starts at 17, then multiplies by 31 and adds each char.
        /// This differs from string.GetHashCode, which .NET randomizes per process, and unchecked
        /// lets the value wrap on overflow. For "ab": 17*31+97 = 624, then 624*31+98 = 19442.
        /// </summary>
        private static int GetStableRequestCode(string key)
        {
            unchecked
            {
                var hash = 17;
                foreach (var c in key)
                {
                    hash = (hash * 31) + c;
                }

                return hash;
            }
        }

        private void CreateNotificationChannelIfNeeded()
        {
            if (Context.GetSystemService(Context.NotificationService) is not NotificationManager manager)
            {
                // Can't get the notification manager
                return;
            }

            if (manager.GetNotificationChannel(ChannelId) is not null)
            {
                // Channel already created
                return;
            }

            var channel = new NotificationChannel(ChannelId, L.birthday_notification_channel_name, NotificationImportance.High)
            {
                Description = L.birthday_notification_channel_description
            };

            manager.CreateNotificationChannel(channel);
        }
    }
}
