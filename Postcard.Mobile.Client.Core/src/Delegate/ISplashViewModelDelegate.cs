/*
 * A skip callback that carries the splash infos view model.
 */
using Postcard.Mobile.Client.Core.ViewModels.SplashInfos;

namespace Postcard.Mobile.Client.Core.Delegate
{
    public interface ISplashViewModelDelegate
    {
        void OnSkip(SplashInfosViewModel viewModel);
    }
}
