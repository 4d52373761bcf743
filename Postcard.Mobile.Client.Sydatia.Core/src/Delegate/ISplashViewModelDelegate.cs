/*
 * Receives a skip from the splash view model, along with that view model.
 */
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.SplashInfos;

namespace Postcard.Mobile.Client.Sydatia.Core.Delegate
{
    public interface ISplashViewModelDelegate
    {
        void OnSkip(SplashInfosViewModel viewModel);
    }
}
