/*
 * One consent entry from a lookup. The profile fills OptedIn from the UserSelection field and
 * turns the integer level into ConsentLevel.
 */
using Quaritro.Ping.SydaTia.Resources.Users.BindingModels;
using Quaritro.Ping.SydaTia.Resources.Users.Enum;
using Newtonsoft.Json;

namespace Quaritro.Ping.SydaTia.Resources.Users.ApiModels
{   
    public class GlobalConsent
    {
        public ConsentLevel ConsentLevel { get; set; }

        public bool OptedIn { get; set; }
        public string ApplicationName { get; set; }
        public DateTime LastUpdatedOn { get; set; }
    }
}
