using System;
using System.Threading;
using System.Threading.Tasks;
using Postcard.Mobile.Api.BindingModels;
using Postcard.Mobile.Api.Client;
using Postcard.Mobile.Api.Client.Http.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Settings.Interfaces;

namespace Postcard.Mobile.Client.Sydatia.Core.Services
{
    /// <summary>
    /// Class <see cref="HitService"/> -> Implements the <see cref="IHitService"/>.
    /// </summary>
    public class HitService : IHitService
    {
        #region Properties

        private IPostcardClient Client { get; }
        private IClientAppSettings ClientAppSettings { get; }
        private IDeviceInfoProvider DeviceInfo { get; }

        private IConnectivityService ConnectivityService { get; }
        private readonly int UpdateFrequency = 86400; //1 day

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Method <see cref="HitService"/> -> Initializes a new instance of <see cref="HitService"/>.
        /// </summary>
        /// <param name="client">The <see cref="IPostcardClient" /> dependency injected.</param>
        /// <param name="clientAppSettings">The <see cref="IClientAppSettings" />  dependency injected.</param>
        /// <param name="deviceInfo">The <see cref="IDeviceInfoProvider" />  dependency injected.</param>
        /// <param name="connectivityService">The <see cref="IConnectivityService" />  dependency injected.</param>
        public HitService(
            IPostcardClient client,
            IClientAppSettings clientAppSettings,
            IDeviceInfoProvider deviceInfo,
            IConnectivityService connectivityService
            )
        {
            Client = client;
            ClientAppSettings = clientAppSettings;
            DeviceInfo = deviceInfo;
            ConnectivityService = connectivityService;
        }

        #endregion Constructor

        #region Method

        /// <summary>
        /// Method <see cref="HitServerAsync" /> -> Hits the server.
        /// </summary>
        public async Task HitServerAsync(CancellationToken cancellationToken = default)
        {
            //no need to attempt async call without connectivity
            if (!ConnectivityService.CheckConnectivity())
                return;

            DateTime lastHit = ClientAppSettings.LastHitDate;

            //get the utc now - with the lastdate
            var totalSeconds = (uint)(DateTime.UtcNow - lastHit).TotalSeconds;

            //the difference can actually be a negative number but it will be converted to a biiiiiig positive number if it does
            if (totalSeconds > UpdateFrequency || totalSeconds == 0)
            {
                HitServerBindingModel clientInfo = new HitServerBindingModel
                {
                    PhoneId = DeviceInfo.PhoneId,
                    NewPhoneId = DeviceInfo.NewPhoneId,
                    Version = DeviceInfo.Version,
                    Platform = DeviceInfo.Plateform,
                    AdvertisingId = DeviceInfo.Idfa
                };
                await Client.Hit.HitServerAsync(clientInfo, cancellationToken);
                ClientAppSettings.LastHitDate = DateTime.UtcNow;
            }
            else
            {
                await Task.CompletedTask;
            }
        }

        #endregion Method
    }
}
