/*
 * Settings callbacks for sign in, account, FAQ and CGU URLs, help desk phone, version, disconnect,
 * account deletion, debug, tutorial and no internet. View model hooks cover an async login check,
 * logout returning a bool, item click and cancellable account deletion.
 */
using System.Threading;
using System.Threading.Tasks;
using Postcard.Mobile.Client.Core.ViewModels.Settings.Item;

namespace Postcard.Mobile.Client.Core.Delegate
{
    public interface SettingsCrossControllerDelegate
    {
        void OnSignIn();
        void OnAccount();
        void OnFAQ(string url);
        void OnHelpDesk(string phoneNumber);
        void OnCGU(string url);
        void OnVersion();
        void OnDisconnect();
        void OnDeleteMyAccount();
        void OnDebug();
        void OnNoInternet();
        void OnTutorial();
    }

    public interface SettingsViewModelDelegate
    {
        Task<bool> IsLoggedInAsync();
        Task<bool> LogoutAsync();
        void OnSettingsItemClick(SettingsItemViewModel item);
        Task DeleteMyAccountAsync(CancellationToken cancellationToken = default);
    }
}
