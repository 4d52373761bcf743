/*
 * Turns a scheduled birthday broadcast into a local notification for one contact and re-arms the
 * reminder for the following year. The contact id, names and birthday are read from intent extras
 * into a BirthdayNotification. Tapping the notification opens HomeActivity with a navigation
 * target and the notification serialized as JSON.
 */
using Android.App;
using Android.Content;
using AndroidX.Core.App;
using Quaritro.Xamarin.CrossPlatform;
using Microsoft.Extensions.DependencyInjection;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Home;
using Postcard.Mobile.Client.Sydatia.Android.App.Services;
using Postcard.Mobile.Client.Sydatia.Core.Models;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using System;
using System.Text.Json;

#nullable enable
namespace Postcard.Mobile.Client.Sydatia.Android.App.BroadcastReceivers;

/// <summary>
/// Not exported, so other apps cannot send broadcasts to this receiver.
/// </summary>
[BroadcastReceiver(Enabled = true, Exported = false)]
public class BirthdayNotificationReceiver : BroadcastReceiver
{
  /// <summary>
  /// Looked up on every access; GetRequiredService throws if the manager is not registered.
  /// </summary>
  private IBirthdayNotificationManager NotificationManager 
  {
    get => ServiceProviderServiceExtensions.GetRequiredService<IBirthdayNotificationManager>(ServiceLocator.Current);
  }

  public override void OnReceive(Context? context, Intent? intent)
  {
    if (context == null || intent == null)
      return;
    BirthdayNotification birthdayNotification = this.BirthdayNotificationFromIntent(intent);
    // Happens when the contact id is blank or the birthday extra is absent.
    if (birthdayNotification == null)
      return;
    Intent homeIntent = new Intent(context, typeof (HomeActivity));
    string jsonString = JsonSerializer.Serialize(birthdayNotification);
    homeIntent.PutExtra("navigateTo", "NotificationBirthdayDialogFragment");
    homeIntent.PutExtra("birthday_notification_view_model", jsonString);
    // ClearTop with SingleTop reuses an existing HomeActivity instead of stacking a new one.
    homeIntent.SetFlags(ActivityFlags.ClearTop | ActivityFlags.SingleTop);
    // The request code comes from the contact id hash, so each contact gets its own pending
    // intent, and UpdateCurrent refreshes its extras on a repeat.
    PendingIntent pendingIntent = PendingIntent.GetActivity(context, birthdayNotification.Id.GetHashCode(), homeIntent, PendingIntentFlags.Immutable | PendingIntentFlags.UpdateCurrent);
    NotificationManagerCompat compat = NotificationManagerCompat.From(context);
    NotificationCompat.Builder builder = new NotificationCompat.Builder(context, BirthdayNotificationManager.ChannelId).SetSmallIcon(Resource.Drawable.notification_icon).SetContentTitle(L.birthday_notification_title);
    // Priority 0 is the default level; auto-cancel dismisses the notification when tapped.
    NotificationCompat.Builder notificationBuilder = builder.SetContentText(string.Format(L.birthday_notification_body, birthdayNotification.FirstName, birthdayNotification.LastName)).SetPriority(0).SetAutoCancel(true).SetContentIntent(pendingIntent);
    // Using the same hash as the notification id makes a new reminder for a contact replace its
    // previous one.
    compat.Notify(birthdayNotification.Id.GetHashCode(), notificationBuilder.Build());
    // Runs only after a valid notification was posted, since invalid intents return earlier.
    this.ScheduleNotificationForNextYear(intent);
  }

  private void ScheduleNotificationForNextYear(Intent intent)
  {
    BirthdayNotification notification = this.BirthdayNotificationFromIntent(intent);
    this.NotificationManager.ScheduleNotification(notification, Postcard.Mobile.Client.Sydatia.Core.Constants.BirthdayNotification.LeadTime);
  }

  private BirthdayNotification? BirthdayNotificationFromIntent(Intent intent)
  {
    string contactId = intent.GetStringExtra("contactId");
    if (string.IsNullOrWhiteSpace(contactId))
      return null;
    // -1 marks a missing birthday extra.
    long birthdayUnixTime = intent.GetLongExtra("birthday", -1L);
    if (birthdayUnixTime == -1L)
      return null;
    // Milliseconds since the Unix epoch, taken at zero offset; for example 0 becomes midnight at
    // the start of the epoch.
    DateTime dateTime = DateTimeOffset.FromUnixTimeMilliseconds(birthdayUnixTime).DateTime;
    // Names are not checked and may be null.
    string firstName = intent.GetStringExtra("firstName");
    string lastName = intent.GetStringExtra("lastName");
    return new BirthdayNotification()
    {
      Id = contactId,
      FirstName = firstName,
      LastName = lastName,
      Birthday = dateTime
    };
  }
}
