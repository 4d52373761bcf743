using Microsoft.Maui.Networking;

namespace Postcard.Mobile.Client.Core.Services.Interfaces
{
    public interface IConnectivityService
    {
        /// <summary>
        /// Returns true if there is an internet connection.
        /// </summary>
        /// <param name="onInternetConnection">The action to execute on internet connection.</param>
        /// <param name="onNoInternetConnection">The action to execute on no internet connection.</param>
        /// <returns></returns>
        bool CheckConnectivity(Action onInternetConnection = null, Action onNoInternetConnection = null);

        EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged { get; set; }
    }
}
