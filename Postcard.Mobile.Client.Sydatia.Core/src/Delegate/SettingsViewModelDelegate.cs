/*
 * Settings view model needs: asynchronous checks of login state and logout success, handling of a
 * clicked settings item, and cancellable account deletion.
 */
using System.Threading;
using System.Threading.Tasks;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Settings.Item;

namespace Postcard.Mobile.Client.Sydatia.Core.Delegate
{
    public interface SettingsViewModelDelegate
    {
        Task<bool> IsLoggedInAsync();

        Task<bool> LogoutAsync();

        void OnSettingsItemClick(SettingsItemViewModel item);

        Task DeleteMyAccountAsync(CancellationToken cancellationToken = default);
    }
}
