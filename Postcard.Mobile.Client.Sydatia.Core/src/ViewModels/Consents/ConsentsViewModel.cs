/*
 * Loads a user's consent record through the Ping client and writes edited consents back through
 * it. Fetch looks the user up by the stored email and assigns PingUser. Two subscriptions on
 * PingUser then fill in the display name and the Level1/Level2 check and hide flags on the main
 * thread. Save sends one Level0 entry plus one entry for each level whose Hides flag is false,
 * then upserts it with names, birthday and language. Save can run only while IsLevel0Checked is
 * true, and until Fetch sets PingUser both Hides flags stay false, so Save would send all three
 * levels.
 */
using System.Reactive;
using System.Reactive.Linq;
using System.Threading;
using Quaritro.Ping.SydaTia;
using Quaritro.Ping.SydaTia.Resources.Users.ApiModels;
using Quaritro.Ping.SydaTia.Resources.Users.Enum;
using Postcard.Mobile.Client.Sydatia.Core.Handler.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Language;
using Postcard.Mobile.Client.Sydatia.Core.Preference.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Settings.Interfaces;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Language = Quaritro.Ping.SydaTia.Resources.Users.Enum.Language;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Consents;

public class ConsentsViewModel : BaseRxViewModel
{
    [Reactive]
    public bool IsLevel0Checked { get; private set; }

    [Reactive]
    public bool IsLevel1Checked { get; private set; }

    /// <summary>
    /// True when the fetched user already has a Level1 consent; SaveAsync then leaves Level1 out of
    /// the request.
    /// </summary>
    [Reactive]
    public bool HidesLevel1 { get; private set; }

    [Reactive]
    public bool HidesLevel2 { get; private set; }

    [Reactive]
    public bool IsLevel2Checked { get; private set; }

    [Reactive]
    private GetUserResponse PingUser { get; set; }

    [ObservableAsProperty]
    public string UserFullName { get; }

    public ReactiveCommand<Unit, Unit> Fetch { get; }

    public ReactiveCommand<Unit, Unit> Save { get; }

    private IPingClient PingClient { get; }

    private LanguageLocalizedModel LanguageLocalizedModel { get; }

    private IPingPreferences PingPreferences { get; }

    private IExceptionsInteractionHandler ExceptionsHandler { get; }

    private IUserInfosSettings UserInfosSettings { get; }

    public ConsentsViewModel(IPingClient pingClient, IPingPreferences pingPreferences, IExceptionsInteractionHandler exceptionsHandler, 
                             LanguageLocalizedModel languageLocalizedModel,IUserInfosSettings userInfosSettings)
    {
        PingClient = pingClient ?? throw new ArgumentNullException(nameof(pingClient));
        PingPreferences = pingPreferences ?? throw new ArgumentNullException(nameof(pingPreferences));
        ExceptionsHandler = exceptionsHandler ?? throw new ArgumentNullException(nameof(exceptionsHandler));
        LanguageLocalizedModel = languageLocalizedModel ?? throw new ArgumentNullException(nameof(languageLocalizedModel));
        UserInfosSettings = userInfosSettings ?? throw new ArgumentNullException(nameof(userInfosSettings));

        // Used as Save's canExecute, so Save is disabled whenever the Level0 box is unchecked.
        var isLevel0CheckedObservable = this.WhenAnyValue(vm => vm.IsLevel0Checked)
                                            .DistinctUntilChanged();

        Fetch = ReactiveCommand.CreateFromTask(FetchAsync);

        this.WhenAnyValue(vm => vm.PingUser).WhereNotNull().ObserveOn(RxApp.MainThreadScheduler).Select(user => $"{user.User.FirstName} {user.User.LastName}").ToPropertyEx(this, vm => vm.UserFullName);

        this.WhenAnyValue(vm => vm.PingUser).WhereNotNull().ObserveOn(RxApp.MainThreadScheduler).Subscribe(user =>
                                                                                                           {
                                                                                                               // Only the first consent of each level is read, and
                                                                                                               // a level with no record gives null.
                                                                                                               bool? level1 = user.GlobalConsents.FirstOrDefault(c => c.ConsentLevel == ConsentLevel.Level1)
                                                                                                                                  ?.OptedIn;
                                                                                                               bool? level2 = user.GlobalConsents.FirstOrDefault(c => c.ConsentLevel == ConsentLevel.Level2)
                                                                                                                                  ?.OptedIn;

                                                                                                               // Level1 is shown inverted: OptedIn true leaves the
                                                                                                               // box unchecked, false checks it, and a missing
                                                                                                               // record also leaves it unchecked; SaveAsync inverts
                                                                                                               // it back.
                                                                                                               IsLevel1Checked = !level1 ?? false;
                                                                                                               IsLevel2Checked = level2 ?? false;

                                                                                                               // Any stored answer, yes or no, hides that level, so
                                                                                                               // only levels the user has never answered are
                                                                                                               // offered.
                                                                                                               HidesLevel1 = level1 != null;
                                                                                                               HidesLevel2 = level2 != null;
                                                                                                           });

        Save = ReactiveCommand.CreateFromTask(SaveAsync, isLevel0CheckedObservable);
    }
    
    private async Task FetchAsync(CancellationToken cancellationToken)
    {
        string email = PingPreferences.Email;

        // A blank email goes to the exception handler and PingUser stays null, so the name and
        // check flags keep their defaults.
        if (string.IsNullOrWhiteSpace(email))
        {
            var exception = new ArgumentNullException(nameof(email), "Email must not be null or empty.");

            ExceptionsHandler.Handle(exception);
            return;
        }

        try
        {
            GetUserResponse user = await PingClient.Users
                                                   .WithEmail(email)
                                                   .GetAsync("Mobile Postcard", cancellationToken)
                                                   .ConfigureAwait(false);

            PingUser = user;
        }
        catch (Flurl.Http.FlurlHttpException ex)
        {
            // Only a 404 is taken to mean a new user. Any other HTTP failure goes to the handler,
            // and exceptions that are not from Flurl propagate out of the Fetch command.
            bool isFlurlExceptionAndNotFound = ex.Call?.HttpResponseMessage?.StatusCode == System.Net.HttpStatusCode.NotFound;

            if (isFlurlExceptionAndNotFound)
            {
                // An unknown user gets a placeholder built from the stored first and last names,
                // so the name display still fills in.
                var newUser = new GetUserResponse
                              {
                                      User =
                                      {
                                              FirstName = PingPreferences.FirstName, LastName = PingPreferences.LastName
                                      }
                              };
                PingUser = newUser;
                return;
            }

            ExceptionsHandler.Handle(ex);
        }
    }

    private async Task SaveAsync(CancellationToken cancellationToken)
    {
        var globalConsents = new List<UpsertUserGlobalConsent>
                             {
                                     new()
                                     {
                                             ConsentLevel = ConsentLevel.Level0, OptedIn = IsLevel0Checked
                                     }
                             };

        if (!HidesLevel1)
        {
            // Written as the opposite of its checkbox, which matches the inversion on load; this
            // is the only entry that carries an ApplicationName.
            globalConsents.Add(new UpsertUserGlobalConsent
                               {
                                       ConsentLevel = ConsentLevel.Level1, OptedIn = !IsLevel1Checked, ApplicationName = "Mobile Postcard"
                               });
        }

        if (!HidesLevel2)
        {
            globalConsents.Add(new UpsertUserGlobalConsent
                               {
                                       ConsentLevel = ConsentLevel.Level2, OptedIn = IsLevel2Checked
                               });
        }

        string languageCode = LanguageLocalizedModel.LanguageCode.ToLower();

        // The code is lower-cased first, so "FR" gives French and "nl" gives Dutch; any other
        // code, such as "de", sends no preferred language.
        Language? preferredLanguage = languageCode.Equals("fr") ? Language.French : languageCode.Equals("nl") ? Language.Dutch : null;
        DateTime? birthdate = UserInfosSettings.CachedUserInfos?.Birthday;

        DateTime? localBirthdate = null;

        if (birthdate.HasValue)
        {
            // The cached birthday is treated as UTC whatever its Kind and is then converted to
            // device time; for example, midnight UTC becomes 02:00 on a UTC+2 device.
            localBirthdate = DateTime.SpecifyKind(birthdate.Value, DateTimeKind.Utc).ToLocalTime();
        }
        
        // Names come from the fetched user when it has them, otherwise from preferences, so Save
        // still works if Fetch never set PingUser.
        var request = new UpsertUserRequest
                      {
                              PingId = PingPreferences.Identifier, FirstName = PingUser?.User?.FirstName ?? PingPreferences.FirstName, LastName = PingUser?.User?.LastName ?? PingPreferences.LastName, Email = PingPreferences.Email, BirthdayDate = localBirthdate,
                              PreferredLanguage = preferredLanguage, GlobalConsents = globalConsents, Application = "Mobile Postcard"
                      };

        // Nothing is caught here, so a failure surfaces through the Save command's
        // ThrownExceptions.
        await PingClient.Users.UpsertAsync(request, cancellationToken).ConfigureAwait(false);
    }
}
