/*
 * Request to create or update a user: identifiers, email, name, optional gender, language and
 * birth date, an address, an application string and global consents.
 */
using Quaritro.Ping.SydaTia.Resources.Users.Enum;

namespace Quaritro.Ping.SydaTia.Resources.Users.ApiModels
{
    public class UpsertUserRequest
    {
        public string ContactId { get; set; }
        public string PingId { get; set; }
        public string Email { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public UserGender? Gender { get; set; }
        public Language? PreferredLanguage { get; set; }
        /// <summary>
        /// Kept as a DateTime here; the binding model carries the birth date as the string Dob.
        /// </summary>
        public DateTime? BirthdayDate { get; set; }
        public Address Address { get; set; }
        public string Application { get; set; }
        /// <summary>
        /// Starts empty, so callers can add consents without creating the list first.
        /// </summary>
        public List<UpsertUserGlobalConsent> GlobalConsents { get; set; } = new List<UpsertUserGlobalConsent>();
    }
}
