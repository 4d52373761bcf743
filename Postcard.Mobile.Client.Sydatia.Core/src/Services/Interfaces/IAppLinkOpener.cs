/*
 * Declares navigation targets. These include home, a postcard for a given card type view model, QR
 * scan, history, FAQ, login, account and credits. Three more targets take a URL string: webview,
 * buy credits and BCMC.
 */
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard;

namespace Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;

public interface IAppLinkOpener
{
    void OpenHome();
    void OpenPostCard(PostcardCardTypeViewModel viewModel);
    void OpenQRCodeScan();
    void OpenHistory();
    void OpenFaq();
    void OpenLogin();
    void OpenAccount();
    void OpenInWebview(string url);
    void OpenCredits();
    void OpenBuyCredits(string url);
    void OpenBCMC(string url);
}
