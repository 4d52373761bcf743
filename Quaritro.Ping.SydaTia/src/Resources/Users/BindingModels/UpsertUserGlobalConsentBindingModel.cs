/*
 * Shape of a consent sent in an upsert. The level goes out as a number and the opt-in flag goes
 * out as userSelection.
 */
using Newtonsoft.Json;

namespace Quaritro.Ping.SydaTia.Resources.Users.BindingModels
{
    internal class UpsertUserGlobalConsentBindingModel
    {
        public int ConsentLevel { get; set; }
        public bool UserSelection { get; set; }
        public string ApplicationName { get; set; }
    }
}
