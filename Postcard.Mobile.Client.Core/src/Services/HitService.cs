/*
 * Reports this device to the server when connectivity is available and the last report is more
 * than a day old. The time of the last report lives in app settings. It is updated only after the
 * server call completes, so a call that throws leaves the old time in place and the next call
 * retries.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Postcard.Mobile.Api.BindingModels;
using Postcard.Mobile.Api.Client;
using Postcard.Mobile.Api.Client.Http.Interfaces;
using Postcard.Mobile.Client.Core.Services.Interfaces;
using Postcard.Mobile.Client.Core.Settings.Interfaces;

namespace Postcard.Mobile.Client.Core.Services;
public class HitService : IHitService
{
    private IPostcardClient Client { get; }
    private IClientAppSettings ClientAppSettings { get; }
    private IDeviceInfoProvider DeviceInfo { get; }
    private IConnectivityService ConnectivityService { get; }

    /// <summary>
    /// Seconds in one day: 24 × 60 × 60 = 86400.
    /// </summary>
    private readonly int UpdateFrequency = 86400;

    public HitService(IPostcardClient client, IClientAppSettings clientAppSettings, IDeviceInfoProvider deviceInfo, IConnectivityService connectivityService)
    {
        Client = client;
        ClientAppSettings = clientAppSettings;
        DeviceInfo = deviceInfo;
        ConnectivityService = connectivityService;
    }

    public async Task HitServerAsync(CancellationToken cancellationToken = default)
    {
        // Without connectivity the method returns and leaves the last hit date unchanged.
        if(!ConnectivityService.CheckConnectivity(null,null))
            return;

        var baseLineDate = ClientAppSettings.LastHitDate;
        var diffrenceInSeconds = (uint)(DateTime.UtcNow - baseLineDate).TotalSeconds;

        // A hit is sent when the elapsed seconds exceed 86400 or truncate to zero. For example,
        // 90000 seconds triggers a hit, while 3600 seconds skips it.
        if (diffrenceInSeconds > UpdateFrequency || diffrenceInSeconds == 0)
        {
            var model = new HitServerBindingModel()
            {

                PhoneId = DeviceInfo.PhoneId,
                NewPhoneId = DeviceInfo.NewPhoneId,
                Version = DeviceInfo.Version,
                Platform = DeviceInfo.Plateform,
                AdvertisingId = DeviceInfo.Idfa,
                AppsFlyerId = DeviceInfo.AppsFlyerId
            };
            await Client.Hit.HitServerAsync(model, cancellationToken);

            // Stamped only after the awaited request returns, which starts a new one-day window.
            ClientAppSettings.LastHitDate = DateTime.UtcNow;
        }
        else
            await Task.CompletedTask;
    }
}
