/*
 * Declares a connectivity check that returns a bool and takes two optional callbacks, both
 * defaulting to null, plus a change handler.
 */
using Microsoft.Maui.Networking;
using System;

namespace Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;

public interface IConnectivityService
{
    bool CheckConnectivity(Action onInternetConnection = null, Action onNoInternetConnection = null);

    /// <summary>
    /// This is a settable delegate property, not an event, so assigning to it replaces any existing
    /// handler, and += reads, combines and writes the value back.
    /// </summary>
    EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged { get; set; }
}
