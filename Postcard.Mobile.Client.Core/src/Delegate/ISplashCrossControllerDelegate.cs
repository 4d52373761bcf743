/*
 * A single callback that skips the splash screen.
 */
using System;
namespace Postcard.Mobile.Client.Core.Delegate
{
    public interface ISplashCrossControllerDelegate
    {
        void Skip();
    }
}
