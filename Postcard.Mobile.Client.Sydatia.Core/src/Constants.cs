/*
 * Holds fixed app settings as static values: how far ahead and at what time of day birthday
 * notifications go out, and default contact list sizes.
 */
using System;

namespace Postcard.Mobile.Client.Sydatia.Core;

public static class Constants
{
    public static class BirthdayNotification
    {
        public static readonly TimeSpan LeadTime = TimeSpan.FromDays(7);
        public static readonly TimeOnly DeliveryTime = new(9, 0);
    }
    public static class Contacts
    {
        public const int DefaultRecentContactCount = 5;
        public const int DefaultContactBirthdayCount = 3;
    }
    
}
