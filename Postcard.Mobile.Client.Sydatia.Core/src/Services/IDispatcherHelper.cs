/*
 * Declares a single method, CheckBeginInvokeOnUI, that takes an Action to run.
 */
using System;

namespace Postcard.Mobile.Client.Sydatia.Core.Services;

public interface IDispatcherHelper
{
    void CheckBeginInvokeOnUI(Action action);
}
