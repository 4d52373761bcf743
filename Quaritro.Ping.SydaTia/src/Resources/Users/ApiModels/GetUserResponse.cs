/*
 * Public result of a user lookup, mapped from GetUserResponseBindingModel. Both members start
 * non-null, so callers get an empty user and an empty list instead of null.
 */
using Quaritro.Ping.SydaTia.Resources.Users.BindingModels;
using Newtonsoft.Json;

namespace Quaritro.Ping.SydaTia.Resources.Users.ApiModels
{
    public class GetUserResponse
    {
        public PingUser User { get; set; } = new PingUser();
        public List<GlobalConsent> GlobalConsents { get; set; } = new List<GlobalConsent>();
    }
}
