/*
 * Holds the profile fields that UserInfos inherits: names, an optional birthday, a phone number, a
 * nested ReturnAddress that is null until set, and a marketing opt-in flag that defaults to false.
 */
using System;

namespace Postcard.Mobile.Client.Core.Models
{
    public class UserInfosBase
    {
        #region Public Properties

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public DateTime? Birthday { get; set; }

        public string PhoneNumber { get; set; }

        public ReturnAddress ReturnAddress { get; set; }

        public bool OptinMarketing { get; set; }

        #endregion
    }
}
