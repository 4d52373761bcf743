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

[BroadcastReceiver(Enabled = true, Exported = false)]
public class BirthdayNotificationReceiver : BroadcastReceiver
{
  private IBirthdayNotificationManager NotificationManager 
  {
    get => ServiceProviderServiceExtensions.GetRequiredService<IBirthdayNotificationManager>(ServiceLocator.Current);
  }

  public override void OnReceive(Context? context, Intent? intent)
  {
    if (context == null || intent == null)
      return;
    BirthdayNotification birthdayNotification = this.BirthdayNotificationFromIntent(intent);
    if (birthdayNotification == null)
      return;
    Intent intent1 = new Intent(context, typeof (HomeActivity));
    string jsonString = JsonSerializer.Serialize<BirthdayNotification>(birthdayNotification, (JsonSerializerOptions) null);
    intent1.PutExtra("navigateTo", "NotificationBirthdayDialogFragment");
    intent1.PutExtra("birthday_notification_view_model", jsonString);
    intent1.SetFlags(ActivityFlags.ClearTop | ActivityFlags.SingleTop);
    PendingIntent activity = PendingIntent.GetActivity(context, ((object) birthdayNotification.Id).GetHashCode(), intent1, PendingIntentFlags.Immutable | PendingIntentFlags.UpdateCurrent);
    NotificationManagerCompat compat = NotificationManagerCompat.From(context);
    NotificationCompat.Builder builder = new NotificationCompat.Builder(context, BirthdayNotificationManager.ChannelId).SetSmallIcon(Resource.Drawable.notification_icon).SetContentTitle(L.birthday_notification_title);
    NotificationCompat.Builder contentIntent = builder.SetContentText(string.Format(L.birthday_notification_body, (object) birthdayNotification.FirstName, (object) birthdayNotification.LastName)).SetPriority(0).SetAutoCancel(true).SetContentIntent(activity);
    compat.Notify(((object) birthdayNotification.Id).GetHashCode(), contentIntent.Build());
    this.ScheduleNotificationForNextYear(intent);
  }

  private void ScheduleNotificationForNextYear(Intent intent)
  {
    BirthdayNotification notification = this.BirthdayNotificationFromIntent(intent);
    this.NotificationManager.ScheduleNotification(notification, Postcard.Mobile.Client.Sydatia.Core.Constants.BirthdayNotification.LeadTime);
  }

  private BirthdayNotification? BirthdayNotificationFromIntent(Intent intent)
  {
    string stringExtra1 = intent.GetStringExtra("contactId");
    if (string.IsNullOrWhiteSpace(stringExtra1))
      return (BirthdayNotification) null;
    long longExtra = intent.GetLongExtra("birthday", -1L);
    if (longExtra == -1L)
      return (BirthdayNotification) null;
    DateTime dateTime = DateTimeOffset.FromUnixTimeMilliseconds(longExtra).DateTime;
    string stringExtra2 = intent.GetStringExtra("firstName");
    string stringExtra3 = intent.GetStringExtra("lastName");
    return new BirthdayNotification()
    {
      Id = stringExtra1,
      FirstName = stringExtra2,
      LastName = stringExtra3,
      Birthday = dateTime
    };
  }
}
