/*
 * Holds the profile data shared by editable and full user records, a user record with account
 * fields, and a postal return address with a multi-line text form.
 */
using System;

namespace Postcard.Mobile.Client.Sydatia.Core.Models
{
    public class UserInfosBase
    {
        public string FirstName { get; set; }

        public string LastName { get; set; }

        public DateTime? Birthday { get; set; }

        public string PhoneNumber { get; set; }

        public ReturnAddress ReturnAddress { get; set; }

        /// <summary>
        /// OptinMarketing defaults to false until it is set.
        /// </summary>
        public bool OptinMarketing { get; set; }
    }

    /// <summary>
    /// Extends the base profile with id, version, credit balance, email, language, confirmation
    /// flag and GCU.
    /// </summary>
    public class UserInfos : UserInfosBase
    {
        public UserInfos() { }
        public int Id { get; set; }
        public int Version { get; set; }

        /// <summary>
        /// Credits is a float, so fractional balances are kept.
        /// </summary>
        public float Credits { get; set; }

        public string Email { get; set; }

        public string Language { get; set; }

        public bool Confirmed { get; set; }

        public GCU GCU { get; set; }
    }

    public class ReturnAddress
    {
        public ReturnAddress() { }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Company { get; set; }

        public string Street { get; set; }

        public string BuildingName { get; set; }

        public string Number { get; set; }

        public string Box { get; set; }

        public string PostalCode { get; set; }

        public string City { get; set; }

        public string CountryName { get; set; }

        public string CountryCode { get; set; }

        public string State { get; set; }

        /// <summary>
        /// Builds four lines from name, street, postal code and country, where any null field
        /// prints as empty. With Number "12", Street "Main St" and Box "B", the second line reads
        /// "12 Main St ,B". With an empty Box, only a trailing space follows the street.
        /// </summary>
        public override string ToString()
        {
            return $"{FirstName} {LastName}" +
                $"\n{Number} {Street} {(string.IsNullOrEmpty(Box) ? "" : "," + Box)}" +
                $"\n{PostalCode} {City}" +
                $"\n{CountryName}";
        }
    }
}
