/*
 * Public user data from a lookup, copied field by field by name from PingUserBindingModel. Gender
 * and PreferredLanguage stay null when the response gives no value for them.
 */
using Quaritro.Ping.SydaTia.Resources.Users.BindingModels;
using Quaritro.Ping.SydaTia.Resources.Users.Enum;
using Newtonsoft.Json;

namespace Quaritro.Ping.SydaTia.Resources.Users.ApiModels
{
    public class PingUser
    {
        public string ContactId { get; set; }
        public string PingId { get; set; }
        public string Email { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public UserGender? Gender { get; set; }
        public Language? PreferredLanguage { get; set; }
    }
}
