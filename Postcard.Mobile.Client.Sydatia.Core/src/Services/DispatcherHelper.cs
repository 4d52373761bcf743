/*
 * Queues the action to run on the main UI thread and returns without waiting.
 */
using Microsoft.Maui.ApplicationModel;
using System;

namespace Postcard.Mobile.Client.Sydatia.Core.Services;

public class DispatcherHelper : IDispatcherHelper
{
    public void CheckBeginInvokeOnUI(Action action)
    {
        MainThread.BeginInvokeOnMainThread(action);
    }
}
