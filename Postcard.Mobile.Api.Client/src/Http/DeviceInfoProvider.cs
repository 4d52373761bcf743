/*
 * Holds device and app identity strings behind IDeviceInfoProvider; each property is freely
 * settable, with no defaults or checks, so the code filling it decides what is read later.
 */
using Postcard.Mobile.Api.Client.Http.Interfaces;

namespace Postcard.Mobile.Api.Client.Http;

public class DeviceInfoProvider : IDeviceInfoProvider
{
    public string PhoneId { get; set; }
    /// <summary>
    /// Kept separate from PhoneId; nothing here copies or links one to the other.
    /// </summary>
    public string NewPhoneId { get; set; }
    public string Version { get; set; }
    public string Plateform { get; set; }


    public string Idfa { get; set; }

    public string Device { get; set; }

    public string AppVersion { get; set; }
    public string AppVersionBuild { get; set; }
    public string OSVersion { get; set; }
    public string AppsFlyerId { get; set; }
}
