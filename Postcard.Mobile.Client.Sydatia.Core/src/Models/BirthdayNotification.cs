/*
 * Data holder for one birthday entry, pairing an identifier and first and last name with a
 * DateTime birthday.
 */
using System;

namespace Postcard.Mobile.Client.Sydatia.Core.Models
{
    public class BirthdayNotification
    {
        public string Id { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public DateTime Birthday { get; set; }
    }
}
