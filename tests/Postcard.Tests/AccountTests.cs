/*
 * Drives the app on a simulated phone through sign-in and sign-out, the terms, the profile prompt,
 * the settings entries, account editing and credits. Each test checks both the screens and the
 * state left in the in-process server and the app's preferences. SignInPhoneTests clears the
 * server's accounts and user records for the SSO users at construction and on dispose. StartSignIn
 * walks from the tutorial to the browser sign-in, and SignInAnn finishes it for the verified user
 * with the terms accepted. The static WebAuthenticator.LoginHint is captured when the test object
 * is built and put back on dispose, and the tests touch the server's shared lists only under
 * server.Lock.
 */
using Android.App;
using Android.Widget;
using Device;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Authentication;
using Postcard.Mobile.Api.Client;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Consents;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Contacts;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Credits;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Webview;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Home;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Settings;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.SignIn;
using Postcard.Mobile.Client.Sydatia.Core.Preference.Interfaces;
using PostcardServer;
using Quaritro.Ping.SydaTia;
using Quaritro.Ping.SydaTia.Resources.Users.Enum;
using Quaritro.Xamarin.CrossPlatform;
using Xunit;
using L = Postcard.Mobile.Client.LocalizedStrings;

namespace Postcard.Tests;

/// <summary>A phone whose person signs in against the replacement server's users (ann@example.org verified, bob@example.org not); each test starts with none of their accounts.</summary>
public abstract class SignInPhoneTests : PhoneTests, IDisposable
{
    /// <summary>
    /// Field initializers run before the constructor body, so this reads whatever value earlier
    /// code left in the static property.
    /// </summary>
    private readonly string loginHint = WebAuthenticator.LoginHint;
    /// <summary>
    /// The fixture's single ServerState, whose lists the app's requests also change, as the credits
    /// transfer test shows, so every access from these tests takes server.Lock.
    /// </summary>
    protected readonly ServerState server;

    protected SignInPhoneTests(AppServerFixture fixture)
    {
        server = fixture.State;
        // Clearing at construction as well means each test starts without these accounts, whatever
        // ran earlier against the same server state.
        ForgetTheUsers();
    }

    // The sign-in's login hint is static: each test sets its own and gets the one before back; the server forgets the accounts made.
    public new void Dispose()
    {
        WebAuthenticator.LoginHint = loginHint;
        ForgetTheUsers();
        // The class lists IDisposable again, so the interface call lands on this new method, and
        // PhoneTests' cleanup of phones, environment and folder runs only through this explicit
        // call.
        base.Dispose();
    }

    // The server keeps its state for all the app's tests: each starts with no account or Ping user of the sign-in's users.
    private void ForgetTheUsers()
    {
        lock (server.Lock)
        {
            // Matching on the SsoUsers' emails removes only the sign-in users' records, and any
            // other account the server holds stays.
            server.Accounts.RemoveAll(a => server.SsoUsers.Any(u => u.Email == a.Email));
            server.PingUsers.RemoveAll(p => server.SsoUsers.Any(u => u.Email == p.Email));
        }
    }

    // From Home, the "Menu" tab, "Sign in", then the welcome screen's button: the sign-in opens in the browser (or, with a login hint, goes straight on).
    protected Phone StartSignIn(string loginHint = null, string media = null)
    {
        // This is set before Launch so the sign-in started below sees it. With null the browser
        // shows the list of users to pick from, as the first test checks.
        WebAuthenticator.LoginHint = loginHint;
        var phone = Launch(media);
        // This expects the tutorial, as on a first launch in the test's folder, and skipping it
        // lands on Home.
        phone.Tap("splash_skip_button");
        phone.Tap("NavMenu");
        phone.Tap("Sign in");
        Assert.IsType<SignInWelcomeActivity>(phone.Activity);
        phone.Tap("SignInButton");
        return phone;
    }

    // Ann signs in with her login hint and accepts the terms the sign-in asks for: back on the settings.
    protected Phone SignInAnn(string media = null)
    {
        var phone = StartSignIn("ann@example.org", media);
        // The terms' checkbox must be ticked first, because the consents button alone leaves the
        // screen in place, as the Home terms test shows.
        phone.Tap("level_0_checkbox");
        phone.Tap("consents_button");
        Assert.IsType<SettingsActivity>(phone.Activity);
        return phone;
    }

    /// <summary>
    /// Resolves from the container the running app registered, so the test reads the same
    /// preferences and clients the app uses.
    /// </summary>
    protected static T Service<T>() => ServiceLocator.Current.GetRequiredService<T>();

    // A call of the app's clients, off the phone's main thread (whose looper runs only while the phone does).
    protected static T Off<T>(Func<Task<T>> call) => Task.Run(call).GetAwaiter().GetResult();
}

/// <summary>Signing in and out, the terms, the profile alert and the settings, as a person does on the device against the replacement server's users (ann@example.org verified, bob@example.org not).</summary>
public class AccountTests : SignInPhoneTests
{
    /// <summary>
    /// Labels of the settings list in display order, compared exactly, so any added, removed or
    /// reordered entry fails the comparison; the last one is the version label.
    /// </summary>
    private static readonly string[] SignedOut = { "Sign in", "Terms of use", "FAQ", "Tutorial", "1.0.0 (1)" };
    /// <summary>
    /// Signing in adds the account entries and swaps Sign in for Sign out.
    /// </summary>
    private static readonly string[] SignedIn = { "My account", "Contacts", "Video", "Terms of use", "FAQ", "Tutorial", "Helpdesk", "Delete my account", "Sign out", "1.0.0 (1)" };

    public AccountTests(AppServerFixture fixture) : base(fixture)
    {
    }

    /// <summary>
    /// Only visible TextViews whose id is the "label" resource count, so rows scrolled off screen
    /// would be missing, and the order is the order VisibleViews gives.
    /// </summary>
    private IEnumerable<string> SettingsItems(Phone phone) => phone.VisibleViews().Select(v => v.View).OfType<TextView>().Where(t => t.Id == Resource("label")).Select(t => t.Text);

    /// <summary>
    /// Asks the server for the current account's user infos (passing 3) and reads whether the terms
    /// still have to be accepted; false means the acceptance reached the server.
    /// </summary>
    private static bool ShouldAcceptTerms() => Off(() => Service<IPostcardClient>().Account.UserInfosAsync(3)).GCU.ShouldAccept;

    [Fact]
    public void SignIn_PicksAUserInTheBrowser_ThenSignOut_FromSettings()
    {
        var phone = StartSignIn();
        // The browser opened on the replacement server's authorize endpoint, and its links are the
        // SSO users listed by email.
        Assert.Equal("/sso/connect/authorize", ActivityThread.Browser.Address.AbsolutePath);
        Assert.Equal(new[] { "ann@example.org", "bob@example.org" }, ActivityThread.Browser.Links.Select(l => l.Text));

        phone.Tap("ann@example.org");
        // Picking a user closes the browser and returns to the app, which shows the terms for the
        // new account, subtitled with its name.
        Assert.Null(ActivityThread.Browser);
        Assert.IsType<ConsentsActivity>(phone.Activity);
        Assert.Equal("Ann Peeters", phone.Find<TextView>("consents_subtitle").Text);
        phone.Tap("level_0_checkbox");
        phone.Tap("consents_button");

        Assert.IsType<SettingsActivity>(phone.Activity);
        Assert.Equal(SignedIn, SettingsItems(phone));
        // The identifier stored in preferences is the server's id for the picked SSO user.
        Assert.Equal("sso-ann", Service<IPingPreferences>().Identifier);
        Assert.False(ShouldAcceptTerms());

        phone.Tap("Sign out");
        Assert.Equal(SignedOut, SettingsItems(phone));
        // Sign out clears the stored authentication session, not just the menu entries.
        Assert.Null(Service<IPingPreferences>().AuthenticationSession);
        Assert.Empty(phone.Crashes);
    }

    [Fact]
    public void LeavingTheBrowser_CancelsTheSignIn()
    {
        var phone = StartSignIn();

        // Back from the browser is a cancel: no error dialog and no session. The sign-in can then
        // be started again.
        phone.Back();

        Assert.Null(ActivityThread.Browser);
        Assert.IsType<SignInWelcomeActivity>(phone.Activity);
        Assert.Null(phone.Dialog);
        Assert.Null(Service<IPingPreferences>().AuthenticationSession);
        phone.Tap("SignInButton");
        Assert.NotNull(ActivityThread.Browser);
        phone.Back();
        // Up from the welcome screen returns to the settings, still signed out.
        phone.Up();
        Assert.Equal(SignedOut, SettingsItems(phone));
        Assert.Empty(phone.Crashes);
    }

    [Fact]
    public void AnUnverifiedEmail_IsToldAndNotSignedIn_AndClosingSignsOutOfTheProvider()
    {
        var phone = StartSignIn();

        // The unverified user: the app stays on the welcome screen, with a dialog whose body names
        // the email.
        phone.Tap("bob@example.org");

        Assert.IsType<SignInWelcomeActivity>(phone.Activity);
        Assert.Contains("bob@example.org", phone.Find<TextView>("tvBody").Text);
        // The provider session survives until the dialog's second button, which also signs out of
        // the provider.
        Assert.NotNull(Service<IPingPreferences>().AuthenticationSession);
        phone.Tap("btn_Action_Two");
        Assert.Null(Service<IPingPreferences>().AuthenticationSession);
        phone.Up();
        Assert.Equal(SignedOut, SettingsItems(phone));
    }

    [Fact]
    public void Home_AsksForTheTerms_OfASignedInAccountThatHasNotAcceptedThem()
    {
        // With the hint, the sign-in goes straight to the terms, and the test leaves them
        // unanswered, so the account exists without having accepted them.
        var phone = StartSignIn("ann@example.org");
        Assert.IsType<ConsentsActivity>(phone.Activity);

        // The app closes on the terms; on the next launch Home asks for them.
        phone = Launch();
        Assert.IsType<ConsentsActivity>(phone.Activity);
        // The terms are opened over Home, which is second to last on the activity stack.
        Assert.IsType<HomeActivity>(ActivityThread.Activities[^2]);
        phone.Tap("consents_button");
        // Confirming without the checkbox is refused and the screen stays.
        Assert.IsType<ConsentsActivity>(phone.Activity);
        phone.Tap("level_0_checkbox");
        phone.Tap("consents_button");

        Assert.IsType<HomeActivity>(phone.Activity);
        Assert.False(ShouldAcceptTerms());
        // The acceptance is also recorded on the IPingClient user, as an opted-in Level0 global
        // consent.
        var ping = Off(() => Service<IPingClient>().Users.WithEmail("ann@example.org").GetAsync("Mobile Postcard"));
        Assert.True(ping.GlobalConsents.Single(c => c.ConsentLevel == ConsentLevel.Level0).OptedIn);
    }

    [Fact]
    public void RefusingTheTermsHomeAsksFor_SignsOut()
    {
        StartSignIn("ann@example.org");
        var phone = Launch();
        Assert.IsType<ConsentsActivity>(phone.Activity);

        // Refusing returns to Home signed out, so no session remains whose terms were refused.
        phone.Tap("action_refuse");

        Assert.IsType<HomeActivity>(phone.Activity);
        Assert.Null(Service<IPingPreferences>().AuthenticationSession);
        phone.Tap("NavMenu");
        Assert.Equal(SignedOut, SettingsItems(phone));
    }

    [Fact]
    public void Home_AsksToUpdateTheProfile_OfAnAccountBelowTheAppsProfileVersion()
    {
        SignInAnn();

        // A relaunch with the account still signed in: Home's profile check shows the completion
        // alert instead of the terms, since the terms were accepted during sign-in.
        var phone = Launch();

        Assert.IsType<HomeActivity>(phone.Activity);
        Assert.Equal("Please complete your profile to continue.", phone.Find<TextView>("tvBody").Text);
        // The first button closes the dialog and opens the account editor.
        phone.Tap("btn_Action_One");
        Assert.Null(phone.Dialog);
        Assert.IsType<Postcard.Mobile.Client.Sydatia.Android.App.Activity.Account.EditAccountActivity>(phone.Activity);
        Assert.Empty(phone.Crashes);
    }

    [Fact]
    public void Settings_EachEntryDoesWhatItsCodeSays()
    {
        var phone = SignInAnn();

        phone.Tap("Contacts");
        Assert.IsType<ContactListActivity>(phone.Activity);
        phone.Back();
        // Each entry opens its localized address in the browser, and back returns to the settings.
        foreach (var (entry, address) in new[] { ("Terms of use", L.external_link_cgu), ("FAQ", L.external_link_faq) })
        {
            phone.Tap(entry);
            Assert.Equal(address, ActivityThread.Browser.Address.AbsoluteUri);
            phone.Back();
            Assert.IsType<SettingsActivity>(phone.Activity);
        }

        phone.Tap("My account");
        Assert.IsType<Postcard.Mobile.Client.Sydatia.Android.App.Activity.Account.AccountActivity>(phone.Activity);
        phone.Back();
        phone.Tap("Video");
        Assert.IsType<Postcard.Mobile.Client.Sydatia.Android.App.Activity.QRCode.QRCodeScanActivity>(phone.Activity);
        phone.Back();
        phone.Tap("Helpdesk");
        Assert.IsType<SettingsActivity>(phone.Activity);
        // Helpdesk stays on the settings and sends a tel: intent out of the app; it is the only
        // external intent so far in this test.
        Assert.StartsWith("tel:", ActivityThread.ExternalIntents.Single().Data.ToString());
        phone.Tap("1.0.0 (1)");
        // The version label sends the store details intent for the app's package id, the last
        // external intent.
        Assert.Equal("market://details?id=be.sydatia.mobilepostcard", ActivityThread.ExternalIntents.Last().Data.ToString());
        phone.Tap("Tutorial");
        Assert.IsType<SplashActivity>(phone.Activity);
        Assert.Empty(phone.Crashes);
    }

    [Fact]
    public void DeleteMyAccount_AsksFirst_ThenOpensTheDeletionPage()
    {
        var phone = SignInAnn();

        phone.Tap("Delete my account");
        Assert.Equal("Delete account", phone.Find<TextView>("tvTitle").Text);
        // The dialog's second button cancels, leaving no dialog and no browser.
        phone.Tap("btn_Action_Two");
        Assert.Null(phone.Dialog);
        Assert.Null(ActivityThread.Browser);

        phone.Tap("Delete my account");
        // The first button confirms and opens the deletion page, and after back the account is
        // still signed in.
        phone.Tap("btn_Action_One");
        Assert.Equal(L.external_link_delete_my_account, ActivityThread.Browser.Address.AbsoluteUri);
        phone.Back();
        Assert.Equal(SignedIn, SettingsItems(phone));
    }
    [Fact]
    public void ReturnAddress_IsRefusedEmpty_ThenSetAndChanged_FromTheAccount()
    {
        var phone = SignInAnn();
        phone.Tap("My account");
        phone.Tap("account_edit");
        phone.Tap("edit_account_return_address");
        // Validating the empty form shows the street error.
        phone.Tap("validateButton");
        Assert.Contains("! Please enter a street.", phone.Screen());

        phone.Type("firstname_field", "Ann");
        phone.Type("lastname_field", "Peeters");
        phone.Type("street_field", "Rue Neuve");
        phone.Type("street_number_field", "5");
        phone.Tap("city_field");
        // The city picker lists Belgian cities, and picking one also fills the postal code, which
        // appears as 1000 in the saved text.
        phone.Tap("BRUXELLES");
        phone.Tap("validateButton");
        phone.Tap("edit_account_save");
        // The saved address is shown as the name, then street and number, then postal code and
        // city, one per line.
        Assert.StartsWith("Ann Peeters\nRue Neuve 5\n1000 BRUXELLES", phone.Find<TextView>("account_return_address").Text);

        phone.Tap("account_edit");
        phone.Tap("edit_account_return_address");
        // Only the number changes; the other fields keep their saved values, as the server's copy
        // below confirms.
        phone.Type("street_number_field", "7");
        phone.Tap("validateButton");
        phone.Tap("edit_account_save");

        // Read back from the server rather than the screen, to prove that the second save was
        // sent.
        var saved = Off(() => Service<IPostcardClient>().Account.UserInfosAsync(3)).ReturnAddress;
        Assert.Equal(("Rue Neuve", "7", "1000", "BRUXELLES"), (saved.Street, saved.Number, saved.PostalCode, saved.City));
        Assert.Empty(phone.Crashes);
    }

    [Fact]
    public void Credits_AreRefusedForAMalformedEmail_ThenTransferredToAnotherAccount()
    {
        var phone = SignInAnn();
        // An account added only for this test. ForgetTheUsers clears only the SSO users' accounts,
        // so the finally removes this one.
        var receiver = new Account { Id = 990, Email = "carol@example.org" };
        lock (server.Lock)
        {
            server.Accounts.Add(receiver);
            // The sender gets 3 credits on the server; the receiver ending with 3 shows they all
            // moved.
            server.AccountByEmail("ann@example.org").NbCredits = 3;
        }

        try
        {
            phone.Tap("My account");
            phone.Tap("account_credits_transfer");
            // A malformed email is refused on the device with the field's error.
            phone.Type("credits_transfer_email", "not-an-email");
            phone.Tap("credits_transfer_confirm");
            Assert.Contains("! Please enter a valid email address.", phone.Screen());

            phone.Type("credits_transfer_email", "carol@example.org");
            phone.Tap("credits_transfer_confirm");
            Assert.Equal(L.credits_transfer_alert_success_title, phone.Find<TextView>("tvTitle").Text);
            Assert.Equal(3, receiver.NbCredits);
        }
        finally
        {
            lock (server.Lock)
            {
                server.Accounts.Remove(receiver);
            }
        }
    }

    [Fact]
    public void Credits_ShowThePricesOnce_AndBuyingAsksForASignIn()
    {
        // No sign-in step runs, so the app is signed out.
        var phone = Launch();
        phone.Tap("splash_skip_button");
        phone.Tap("NavPostcard");
        Assert.IsType<CreditsActivity>(phone.Activity);
        Assert.Equal("Photo card: 1 credit(s)", phone.Find<TextView>("tvBodyOne").Text.Split('\n')[0]);
        // The prices dialog appears on the first visit to the credits tab. After closing it,
        // leaving and coming back shows no dialog.
        phone.Tap("btn_Action_One");
        phone.Tap("NavHome");
        phone.Tap("NavPostcard");
        Assert.Null(phone.Dialog);

        // Buying needs an account, so it opens the sign-in welcome.
        phone.Tap("credits_buy");
        Assert.IsType<SignInWelcomeActivity>(phone.Activity);
    }

    [Fact]
    public void Credits_TopUpPage_ShowsTheAccountsCredits_AndItsEndComesBackToTheCredits()
    {
        var phone = SignInAnn();
        lock (server.Lock)
        {
            // Set after signing in, so the top-up page can show 4 only if it reads the count when
            // it opens.
            server.AccountByEmail("ann@example.org").NbCredits = 4;
        }

        phone.Tap("NavPostcard");
        // Closes the prices dialog of the first visit.
        phone.Tap("btn_Action_One");
        phone.Tap("credits_buy");
        Assert.IsType<WebviewActivity>(phone.Activity);
        Assert.Contains("4 credit(s).", phone.Screen());

        // The page's own Back link, not the device's back, ends the top-up and returns to the
        // credits.
        phone.Tap("Back");
        Assert.IsType<CreditsActivity>(phone.Activity);
        Assert.Empty(phone.Crashes);
    }
}
