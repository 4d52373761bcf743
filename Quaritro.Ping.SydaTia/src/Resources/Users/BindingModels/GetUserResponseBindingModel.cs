/*
 * Shape of a user lookup response as deserialized from JSON, before it is mapped to
 * GetUserResponse. The initializers keep both members non-null when the JSON leaves them out.
 */
using Quaritro.Ping.SydaTia.Resources.Users.BindingModels;

namespace Quaritro.Ping.SydaTia.Resources.Users.BindingModels
{
    internal class GetUserResponseBindingModel
    {
        public PingUserBindingModel User { get; set; } = new PingUserBindingModel();
        public List<GlobalConsentBindingModel> GlobalConsents { get; set; } = new List<GlobalConsentBindingModel>();
    }
}
