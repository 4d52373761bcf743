/*
 * Supplies fixed app configuration: supported language codes, the OneSignal app id, and card
 * layouts.
 */
using Newtonsoft.Json;
using Postcard.Mobile.Client.Sydatia.Core.Models;
using Postcard.Mobile.Client.Sydatia.Core.Resources;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using System.Collections.Generic;

namespace Postcard.Mobile.Client.Sydatia.Core.Services
{
    public class AppConfigurationService : IAppConfigurationService
    {
        private readonly CrossPlateformResourcesHelper resourceHelper = new CrossPlateformResourcesHelper();

        public AppConfigurationService()
        {

        }
        public string[] AvailableLanguages => new string[3] { "FR", "EN", "NL" };
        public string OneSignalAppId => "YOUR_ONESIGNAL_APP_ID";
        public List<Layout> AvailableLayouts
        {
            get
            {
                // The layouts are read from the bundled "cardTemplates" JSON resource and
                // deserialized again on every get, with no caching, so each access returns a fresh
                // list.
                var layoutJson = resourceHelper.ReadAsString("cardTemplates", Extension.json);
                var cardTemplate = JsonConvert.DeserializeObject<CardTemplate>(layoutJson);
                return cardTemplate.Templates;
            }
        }
    }
}
