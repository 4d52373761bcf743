/*
 * Wraps MAUI Connectivity. It exposes one replaceable handler for connectivity changes and a check
 * that reports internet access and runs the matching callback.
 */
using Microsoft.Maui.Networking;
using Postcard.Mobile.Client.Core.Services.Interfaces;
using System;

namespace Postcard.Mobile.Client.Core.Services;
public class ConnectivityService : IConnectivityService
{
    private EventHandler<ConnectivityChangedEventArgs> _connectivityChanged;
    public EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged
    {
        get { return _connectivityChanged; }
        // The previous handler is unsubscribed before the new one is subscribed, so only one
        // handler set through this property is attached at a time. Setting null removes it.
        set {
            Connectivity.ConnectivityChanged -= _connectivityChanged;
            _connectivityChanged = value;
            Connectivity.ConnectivityChanged += _connectivityChanged;
        }
    }

    public bool CheckConnectivity(Action onInternetConnection = null, Action onNoInternetConnection = null)
    {
        var current = Connectivity.NetworkAccess;
        // An unknown network state counts as connected and runs neither callback.
        if (current == NetworkAccess.Unknown)
            return true;

        bool isConnectedToInternet = current == NetworkAccess.Internet;

        if (isConnectedToInternet)
            onInternetConnection?.Invoke();
        else
            onNoInternetConnection?.Invoke();

        //Connection status doesn't mean that it can reach post card server
        return isConnectedToInternet;
    }
}
