/*
 * Startup navigation to the tutorial or home, and the async startup hook.
 */
using System;
using System.Threading.Tasks;

namespace Postcard.Mobile.Client.Core.Delegate
{
    public interface StartupCrossControllerDelegate
    {
        void GoToTutorial();
        void GoToHome();
    }

    public interface StartupViewModelDelegate
    {
        Task OnStartUpAsync();
    }
}
