/*
 * Declares scheduling a BirthdayNotification with a TimeSpan lead time, cancelling a notification
 * by contact id, and cancelling every notification.
 */
using Postcard.Mobile.Client.Sydatia.Core.Models;
using System;

namespace Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;

public interface IBirthdayNotificationManager
{
    void ScheduleNotification(BirthdayNotification birthdayNotification, TimeSpan notificationLeadTime);
    void CancelNotification(string contactId);
    void CancelAllNotifications();
}
