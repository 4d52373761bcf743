/*
 * Internal wire form of a user upsert. It mirrors UpsertUserRequest, except that the birth date is
 * the string Dob and the address and consents use binding-model types.
 */
using Quaritro.Ping.SydaTia.Resources.Users.Enum;

namespace Quaritro.Ping.SydaTia.Resources.Users.BindingModels
{
    internal class UpsertUserRequestBindingModel
    {
        public string ContactId { get; set; }
        public string PingId { get; set; }
        public string Email { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public UserGender? Gender { get; set; }
        public Language? PreferredLanguage { get; set; }
        public string Dob { get; set; }
        public AddressBindingModel Address { get; set; }
        public string Application { get; set; }
        /// <summary>
        /// Has no initial value, so it stays null unless set.
        /// </summary>
        public List<UpsertUserGlobalConsentBindingModel> GlobalConsents { get; set; }
    }
}
