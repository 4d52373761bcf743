/*
 * Returns the JVM "http.agent" system property, or, when that property is null, a parenthesised
 * string built from the MAUI DeviceInfo type, model, name and OS version.
 */
using Java.Lang;
using Postcard.Mobile.Client.Sydatia.Core.Platform;

namespace Postcard.Mobile.Client.Sydatia.Android.App;

public class UserAgentService : IUserAgentService
{
    public string UserAgent => JavaSystem.GetProperty("http.agent") ?? $"({Microsoft.Maui.Devices.DeviceInfo.DeviceType}; {Microsoft.Maui.Devices.DeviceInfo.Model}; {Microsoft.Maui.Devices.DeviceInfo.Name}; {Microsoft.Maui.Devices.DeviceInfo.VersionString};)";
}
