/*
 * Queues the given action on the MAUI main thread and returns without waiting for it.
 */
using Postcard.Mobile.Client.Core;
using System;
using Microsoft.Maui.ApplicationModel;

namespace Postcard.Mobile.Client.Core.Services;

public class DispatcherHelper : IDispatcherHelper
{
    public void CheckBeginInvokeOnUI(Action action)
    {
        MainThread.BeginInvokeOnMainThread(action);
    }
}
