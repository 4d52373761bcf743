/*
 * Holds the account screen's state and loads it from the user's profile. On each activation the
 * view model fetches the profile. When connectivity is reported, cached user infos are used if
 * present; otherwise they are requested from the API and mapped. They are then copied into the
 * reactive properties and written back to the cache. FullName, BirthdayFormatted and ReturnAddress
 * are derived from those properties, while user actions and the no-internet case go to a delegate
 * held by weak reference.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using AutoMapper;
using Postcard.Mobile.Client.Sydatia.Core.Delegate;
using Postcard.Mobile.Client.Sydatia.Core.Helpers;
using Postcard.Mobile.Client.Sydatia.Core.Handler.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Account;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Postcard.Mobile.Client.Sydatia.Core.Settings.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using Postcard.Mobile.Api.Client.Exceptions;
using Postcard.Mobile.Api.Client;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.ReturnAddress;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Account
{
    public class AccountViewModel : BaseRxViewModelLocalized<AccountLocalizedModel>, IActivatableViewModel
    {
        /// <summary>
        /// Weak so that this view model does not keep its delegate alive; it is read and written
        /// only through the Delegate property.
        /// </summary>
        private WeakReference<IAccountViewModelDelegate> _weakDelegate;
        readonly ObservableAsPropertyHelper<string> _birthdayFormatted;
        private readonly ObservableAsPropertyHelper<string> _fullName;

        /// <summary>
        /// Backing field for ReturnAddressViewModel; assign it through that property so
        /// ReturnAddress stays in step with it.
        /// </summary>
        private ReturnAddressViewModel _returnAddressViewModel;

        public ViewModelActivator Activator { get; } = new ViewModelActivator();

        IPostcardClient Client { get; }
        IMapper Mapper { get; }
        IUserInfosSettings UserInfosSettings { get; }
        IExceptionsInteractionHandler ExceptionsHandler { get; }
        IConnectivityService ConnectivityService { get; }
        IAppInfosService AppInfosService { get; }

        public AccountViewModel(IPostcardClient client, IMapper mapper, IUserInfosSettings userInfosSettings, IExceptionsInteractionHandler exceptionsHandler, IConnectivityService connectivityService, IAppInfosService appInfosService) : base()
        {
            Client = client;
            Mapper = mapper;
            UserInfosSettings = userInfosSettings;
            ExceptionsHandler = exceptionsHandler;
            ConnectivityService = connectivityService;
            AppInfosService = appInfosService;
            // Going through the property setter also fills ReturnAddress from this empty instance,
            // so that string has a value before any fetch.
            ReturnAddressViewModel = new ReturnAddressViewModel();

            // Recomputes whenever either name changes, dropping null or empty parts: "Anne" and
            // null give "Anne", "Anne" and "Smith" give "Anne Smith", and two empty names give an
            // empty string.
            _fullName = this
                .WhenAnyValue(vm => vm.FirstName, vm => vm.Lastname, (f, l) => string.Join(" ", new[] { f, l }.Where(s => !string.IsNullOrEmpty(s))))
                .ToProperty(this, x => x.FullName);

            _birthdayFormatted = this
                .WhenAnyValue(vm => vm.BirthDate)

                .Select(d =>
                {
                    // Convertir en date locale
                    if (d == null)
                        return null;

                    // The stored value is treated as UTC whatever its Kind, then shifted to device
                    // time; for example 1990-03-14 23:30 on a UTC+2 device becomes 1990-03-15
                    // 01:30.
                    return DateTime.SpecifyKind(d.Value, DateTimeKind.Utc).ToLocalTime() as DateTime?;
                })
                .Select(d =>
                {
                    // Invariant culture keeps the day/month/year order and separators fixed, so
                    // that local date gives "15/03/1990"; a null date stays null.
                    var format = "dd/MM/yyyy";
                    // Si la date n'est pas null on la parse dans le format définit. Sinon on renvert null
                    return d == null ? null : d.GetValueOrDefault().ToString(format, CultureInfo.InvariantCulture);
                })
                .ToProperty(this, x => x.BirthdayFormatted);

            // Every activation reloads the profile, and disposing the bag on deactivation ends
            // that subscription.
            this.WhenActivated(disposeBag =>
            {
                FetchProfileCommand.Execute().Subscribe().DisposeWith(disposeBag);
            });
        }


        public AccountViewModel()
        {
        }
        void ConfigureBindings()
        {
        }

        /// <summary>
        /// Only a weak reference is kept, so the private getter returns null when nothing was set
        /// or the target was collected; callers must handle null.
        /// </summary>
        public IAccountViewModelDelegate Delegate
        {
            private get
            {
                IAccountViewModelDelegate @delegate = null;

                _weakDelegate?.TryGetTarget(out @delegate);

                return @delegate;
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

        /// <summary>
        /// Setting this recomputes ReturnAddress from FormattedAddress, or sets it to null when
        /// given null.
        /// </summary>
        ReturnAddressViewModel ReturnAddressViewModel
        {

            get => _returnAddressViewModel;
            set
            {
                _returnAddressViewModel = value;
                ReturnAddress = _returnAddressViewModel?.FormattedAddress();
            }
        }

        [Reactive]
        public string Email { get; private set; }

        [Reactive]
        public string ReturnAddress { get; private set; }

        [Reactive]
        public decimal Credits { get; set; }

        [Reactive]
        public bool OptInMarketing { get; set; }

        public ReactiveCommand<Unit, Unit> TransferCreditCommand => ReactiveCommand.Create(Delegate.OnTransferCreditClick);

        public ReactiveCommand<Unit, Unit> CancelCommand => ReactiveCommand.Create(Delegate.OnCancelClicked);

        public ReactiveCommand<Unit, Unit> EditCommand => ReactiveCommand.Create(Delegate.OnEditClicked);
        public ReactiveCommand<Unit, Unit> FetchProfileCommand => ReactiveCommand.CreateFromTask(FetchProfileAsync);
        async Task FetchProfileAsync()
        {
            // The two callbacks receive the connectivity outcome; when the check returns false
            // nothing is loaded, not even the cached infos.
            if (ConnectivityService.CheckConnectivity(OnInternetConnection, OnNoInternetConnection))
            {
                try
                {
                    var userInfos = UserInfosSettings.CachedUserInfos;
                    // A cached profile avoids the network call; only on a cache miss is the API
                    // asked, using the app's user-info version, with the binding model mapped to
                    // the local model.
                    if (userInfos == null)
                    {
                        var userInfosModel = await Client.Account.UserInfosAsync(AppInfosService.UserInfoVersion);
                        userInfos = Mapper.Map<global::Postcard.Mobile.Api.BindingModels.UserInfosBindingModel, Models.UserInfos>(userInfosModel);
                    }

                    // Update Account Screen
                    FirstName = userInfos.FirstName;
                    Lastname = userInfos.LastName;
                    Credits = Convert.ToDecimal(userInfos.Credits);
                    Email = userInfos.Email;
                    BirthDate = userInfos.Birthday;
                    OptInMarketing = userInfos.OptinMarketing;

                    // The return address view model is replaced only when the profile has an
                    // address; otherwise the previous one and its ReturnAddress remain. The phone
                    // number comes from the profile, not from the address.
                    var address = userInfos.ReturnAddress;
                    if (address != null)
                    {
                        ReturnAddressViewModel = new ReturnAddressViewModel
                        {
                            FirstName = address.FirstName,
                            LastName = address.LastName,
                            BuildingName = address.BuildingName,
                            PhoneNumber = userInfos.PhoneNumber,
                            Company = address.Company,
                            Street = address.Street,
                            Number = address.Number,
                            Box = address.Box,
                            CityName = address.City,
                            CountryName = address.CountryName,
                            PostalCode = address.PostalCode
                        };
                    }

                    // Written back after the fields are set, so a freshly fetched profile serves
                    // the next call from cache.
                    UserInfosSettings.CachedUserInfos = userInfos;
                }
                catch (RequestFailedException e)
                {
                    // Only request failures go to the shared handler; any other exception leaves
                    // this method.
                    ExceptionsHandler.Handle(e);
                }
            }
        }



        void OnInternetConnection()
        {

        }

        /// <summary>
        /// Reached through CheckConnectivity when there is no connection; the null check covers a
        /// delegate that was never set or has been collected.
        /// </summary>
        void OnNoInternetConnection()
        {
            Delegate?.OnNoInternet();
        }

    }
}
