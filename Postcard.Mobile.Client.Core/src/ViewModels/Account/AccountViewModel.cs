/*
 * Shows the signed-in user's profile. Each time the view activates, it loads user infos from the
 * settings cache, or from the account API when nothing is cached, copies them into reactive
 * properties and stores them back in the cache. Full name and formatted birthday are derived
 * properties that recompute whenever their source properties change. Button commands forward to a
 * delegate held by weak reference, and that delegate is also told when there is no connection.
 * Only the constructor that takes the services sets them and builds the derived properties.
 */
using System;
using AutoMapper;
using Postcard.Mobile.Client.Core.Handler.Interfaces;
using Postcard.Mobile.Client.Core.Services.Interfaces;
using System.Threading.Tasks;
using Postcard.Mobile.Client.Core.Settings.Interfaces;
using System.Linq;
using Postcard.Mobile.Api.Client;
using ReactiveUI;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Concurrency;
using Postcard.Mobile.Client.Core.Delegate;
using Postcard.Mobile.Client.Core.LocalizedModel.Account;
using ReactiveUI.Fody.Helpers;
using Postcard.Mobile.Client.Core.ViewModels.ReturnAddress;
using System.Globalization;

namespace Postcard.Mobile.Client.Core.ViewModels.Account
{
    public class AccountViewModel : BaseRxViewModelLocalized<AccountLocalizedModel>, IActivatableViewModel
    {
        #region Properties

        /// <summary>
        /// Held weakly so the view model does not keep its delegate alive; the Delegate getter
        /// handles the collected case.
        /// </summary>
        private WeakReference<IAccountViewModelDelegate> _weakDelegate;

        private readonly ObservableAsPropertyHelper<string> _birthdayFormatted;
        private readonly ObservableAsPropertyHelper<string> _fullName;

        private ReturnAddressViewModel _returnAddressViewModel;
        /// <summary>
        /// Setting this also refreshes ReturnAddress, which keeps the address object and its
        /// display string in step; assigning null makes ReturnAddress null.
        /// </summary>
        private ReturnAddressViewModel ReturnAddressViewModel
        {
            get => _returnAddressViewModel;
            set
            {
                _returnAddressViewModel = value;
                ReturnAddress = _returnAddressViewModel?.FormattedAddress();
            }
        }

        #endregion

        #region Private Properties

        private IPostcardClient Client { get; }

        private IMapper Mapper { get; }

        private IUserInfosSettings UserInfosSettings { get; }

        private IExceptionsInteractionHandler ExceptionsHandler { get; }

        private IConnectivityService ConnectivityService { get; }

        private IAppInfosService AppInfosService { get; }

        #endregion

        #region Public Properties

        public ViewModelActivator Activator { get; } = new ViewModelActivator();

        public IAccountViewModelDelegate Delegate
        {
            // Returns null when no delegate was set or its target has been collected, which is why
            // OnNoInternetConnection calls it with the null-conditional operator.
            private get
            {
                IAccountViewModelDelegate target = null;
                _weakDelegate?.TryGetTarget(out target);
                return target;
            }
            set => _weakDelegate = new WeakReference<IAccountViewModelDelegate>(value);
        }

        [Reactive]
        public string FirstName { get; set; }

        [Reactive]
        public string Lastname { get; set; }

        [Reactive]
        public DateTime? BirthDate { get; set; }

        public string BirthdayFormatted => _birthdayFormatted.Value;

        public string FullName => _fullName.Value;

        [Reactive]
        public string Email { get; private set; }

        [Reactive]
        public string ReturnAddress { get; private set; }

        [Reactive]
        public decimal Credits { get; set; }

        [Reactive]
        public bool OptInMarketing { get; set; }

        /// <summary>
        /// Each read builds a new command bound to the delegate present at that moment, so a
        /// delegate has to be set before a view reads this or the two commands below.
        /// </summary>
        public ReactiveCommand<Unit, Unit> TransferCreditCommand =>
            ReactiveCommand.Create(Delegate.OnTransferCreditClick);


        public ReactiveCommand<Unit, Unit> CancelCommand => ReactiveCommand.Create(Delegate.OnCancelClicked);

        public ReactiveCommand<Unit, Unit> EditCommand => ReactiveCommand.Create(Delegate.OnEditClicked);

        /// <summary>
        /// This also builds a new command on every read; the activation block executes the instance
        /// it gets.
        /// </summary>
        public ReactiveCommand<Unit, Unit> FetchProfileCommand => ReactiveCommand.CreateFromTask(FetchProfileAsync);

        #endregion

        public AccountViewModel(IPostcardClient client, IMapper mapper, IUserInfosSettings userInfosSettings, IExceptionsInteractionHandler exceptionsHandler, IConnectivityService connectivityService, IAppInfosService appInfosService)
        {
            Client = client;
            Mapper = mapper;
            UserInfosSettings = userInfosSettings;
            ExceptionsHandler = exceptionsHandler;
            ConnectivityService = connectivityService;
            AppInfosService = appInfosService;
            ReturnAddressViewModel = new ReturnAddressViewModel();

            // Joins first and last name with one space and skips null or empty parts: ("Ann",
            // null) gives "Ann", ("Ann", "Lee") gives "Ann Lee", and two empty parts give an empty
            // string.
            _fullName = this.WhenAnyValue(vm => vm.FirstName, vm => vm.Lastname)
                .Select(t =>
                {
                    var (firstName, lastName) = t;
                    var fullName = new[] { firstName, lastName };
                    return string.Join(" ", fullName.Where(s => !string.IsNullOrEmpty(s)));
                })
                .ToProperty(this, nameof(FullName));

            _birthdayFormatted = this.WhenAnyValue(vm => vm.BirthDate)
                .Select(d =>
                {
                    // The stored birth date is treated as UTC and shifted to device local time
                    // before formatting; for example, 2000-03-05 00:00 on a device at UTC−5
                    // becomes 2000-03-04 19:00, shown as 04/03/2000.
                    return d != null ? DateTime.SpecifyKind(d.Value, DateTimeKind.Utc).ToLocalTime() : d;
                })
                .Select(d =>
                {
                    // A fixed day/month/year pattern with invariant culture, so the output does
                    // not follow the device locale; a null date yields a null string.
                    var localeSentence = "dd/MM/yyyy";
                    if (d == null)
                    {
                        return (string)null;
                    }

                    return d.GetValueOrDefault().ToString(localeSentence, CultureInfo.InvariantCulture);
                })
                .ToProperty(this, nameof(BirthdayFormatted), out _birthdayFormatted);

            // Every activation refetches the profile; the subscription is disposed on
            // deactivation, which stops observing a fetch that is still running.
            this.WhenActivated(disposeBag =>
            {
                FetchProfileCommand.Execute()
                .Subscribe()
                .DisposeWith(disposeBag);
            });
        }

        /// <summary>
        /// Leaves services and derived-property helpers unset; only the constructor above builds
        /// the pipeline.
        /// </summary>
        public AccountViewModel()
        {
        }

        #region Methods

        private async Task FetchProfileAsync()
        {
            // Handlers for both outcomes are passed in, and the profile is loaded only when the
            // check returns true.
            if (ConnectivityService.CheckConnectivity(OnInternetConnection, OnNoInternetConnection))
            {
                try
                {
                    var userInfos = UserInfosSettings.CachedUserInfos;

                    // A cached copy skips the network call; the API is called only when nothing is
                    // cached, and its binding model is mapped to the app model.
                    if (userInfos == null)
                    {
                        var userInfosBm = await Client.Account.UserInfosAsync(AppInfosService.UserInfoVersion);
                        userInfos = Mapper.Map<Api.BindingModels.UserInfosBindingModel, Models.UserInfos> (userInfosBm);
                    }

                    FirstName = userInfos.FirstName;
                    Lastname = userInfos.LastName;
                    Credits = Convert.ToDecimal(userInfos.Credits);
                    Email = userInfos.Email;
                    BirthDate = userInfos.Birthday;
                    OptInMarketing = userInfos.OptinMarketing;
                    var ra = userInfos.ReturnAddress;
                    // The return address view model is replaced only when the profile has an
                    // address; otherwise the one from the constructor or an earlier fetch stays.
                    if (ra != null)
                    {
                        ReturnAddressViewModel = new ReturnAddressViewModel()
                        {
                            FirstName = ra.FirstName,
                            LastName = ra.LastName,
                            BuildingName = ra.BuildingName,
                            PhoneNumber = userInfos.PhoneNumber,
                            Company = ra.Company,
                            Street = ra.Street,
                            Number = ra.Number,
                            Box = ra.Box,
                            CityName = ra.City,
                            CountryName = ra.CountryName,
                            PostalCode = ra.PostalCode
                        };
                    }                    
                    // Later fetches read this copy instead of calling the API.
                    UserInfosSettings.CachedUserInfos = userInfos;
                }
                catch (Api.Client.Exceptions.RequestFailedException ex)
                {
                    // Only request failures go to the shared handler; any other exception leaves
                    // the method.
                    ExceptionsHandler.Handle(ex);
                }
            }
        }

        /// <summary>
        /// Nothing to do when connected; loading continues in FetchProfileAsync.
        /// </summary>
        private void OnInternetConnection()
        {
        }

        private void OnNoInternetConnection()
        {
            Delegate?.OnNoInternet();
        }

        #endregion
    }
}
