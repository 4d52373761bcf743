/*
 * Wraps MAUI Connectivity. One handler is forwarded to the platform ConnectivityChanged event, and
 * CheckConnectivity reports the current network access and runs a matching callback.
 */
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using Microsoft.Maui.Networking;

namespace Postcard.Mobile.Client.Sydatia.Core.Services
{
	public class ConnectivityService : IConnectivityService
	{
		private EventHandler<ConnectivityChangedEventArgs> _connectivityChanged;

		public EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged
		{
			get
			{ 
				return _connectivityChanged;
			}
			set 
			{
				// The previous handler is detached before the new one is attached, so at most one
				// handler set through this property stays subscribed, and assigning null only
				// detaches.
				Connectivity.ConnectivityChanged -= _connectivityChanged;
				_connectivityChanged = value;
				Connectivity.ConnectivityChanged += _connectivityChanged;
			}
		}

		public bool CheckConnectivity(Action onInternetConnection = null,
								   Action onNoInternetConnection = null)
		{
			// Unknown access counts as connected, and neither callback runs.
			if (Connectivity.NetworkAccess == NetworkAccess.Unknown) {
				return true;
			}

			bool hasInternet = Connectivity.NetworkAccess == NetworkAccess.Internet;
			if (hasInternet)
			{
				onInternetConnection?.Invoke();
			}
			else
			{
				onNoInternetConnection?.Invoke();
			}

			return hasInternet;
		}
	}
}
