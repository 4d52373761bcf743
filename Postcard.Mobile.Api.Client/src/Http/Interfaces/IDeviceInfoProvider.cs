/*
 * Read-write device and app identity values, all as strings: current and new phone IDs, platform,
 * device, OS version, app version and build, plus Idfa and AppsFlyerId.
 */
namespace Postcard.Mobile.Api.Client.Http.Interfaces
{
    public interface IDeviceInfoProvider
    {
        string PhoneId { get; set; }
        string NewPhoneId { get; set; }
        string Version { get; set; }
        string Plateform { get; set; }
        string Idfa { get; set; }
        string Device { get; set; }
        string AppVersion { get; set; }
        string AppVersionBuild { get; set; }
        string OSVersion { get; set; }
        string AppsFlyerId { get; set; }
    }
}
