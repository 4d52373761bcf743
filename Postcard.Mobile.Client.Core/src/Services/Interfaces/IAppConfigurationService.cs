using Postcard.Mobile.Client.Core.Models;

namespace Postcard.Mobile.Client.Core.Services.Interfaces
{
    /// <summary>
    /// Read-only configuration: languages as a string array, layouts as a list, and the
    /// OneSignalAppId string.
    /// </summary>
    public interface IAppConfigurationService
    { 
        string[] AvailableLanguages { get; }
        List<Layout> AvailableLayouts { get; }
        string OneSignalAppId { get; }
    }
}
