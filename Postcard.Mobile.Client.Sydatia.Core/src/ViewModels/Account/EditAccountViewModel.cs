/*
 * Backs the account editing screen: it loads the user's profile into reactive properties, lets the
 * user edit them and sends the update to the account API. GetUserInfosCommand fills the fields
 * from the user infos cached in UserInfosSettings, and only calls the API and maps the result when
 * that cache is empty. SaveCommand builds an update binding model from the fields and the return
 * address view model, posts it, and refreshes the cache with the returned data. Outcomes and
 * navigation go through a weakly held delegate. RequestFailedException goes to the exceptions
 * handler, and IsLoading brackets both operations.
 */
using System;
using System.Globalization;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using AutoMapper;
using Postcard.Mobile.Api.BindingModels;
using Postcard.Mobile.Api.Client;
using Postcard.Mobile.Api.Client.Exceptions;
using Postcard.Mobile.Client.Sydatia.Core.Delegate;
using Postcard.Mobile.Client.Sydatia.Core.Handler.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Account;
using Postcard.Mobile.Client.Sydatia.Core.Services;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Settings.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.ReturnAddress;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using ReturnAddressBindingModel = Postcard.Mobile.Api.BindingModels.ReturnAddressBindingModel;
using UserInfos = Postcard.Mobile.Client.Sydatia.Core.Models.UserInfos;
using Models = Postcard.Mobile.Client.Sydatia.Core.Models;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Account
{
    public class EditAccountViewModel : BaseRxViewModelLocalized<EditAccountLocalizedModel>, IActivatableViewModel
    {
        /// <summary>
        /// Held weakly so the view model does not keep its delegate alive. Once the target is
        /// collected, Delegate returns null.
        /// </summary>
        private WeakReference<IEditAccountViewModelDelegate>? _weakDelegate;

        /// <summary>
        /// Backs BirthdayFormatted and is set only by the constructor that takes services.
        /// </summary>
        private readonly ObservableAsPropertyHelper<string?> _birthdayFormatted;

        private ReturnAddressViewModel _returnAddressViewModel;

        public ViewModelActivator Activator { get; } = new ViewModelActivator();

        [Reactive] public string? FirstName { get; set; }
        [Reactive] public string? Lastname { get; set; }
        [Reactive] public DateTime? BirthDate { get; set; }
        public string? BirthdayFormatted => _birthdayFormatted.Value;
        [Reactive] public bool IsLoading { get; set; }
        [Reactive] public string? ReturnAddress { get; set; }

        public ReturnAddressViewModel ReturnAddressViewModel
        {
            get => _returnAddressViewModel;
            // Assigning a new object also recomputes the ReturnAddress display string, and null
            // gives a null string. Changing fields on the existing object does not refresh
            // ReturnAddress.
            set
            {
                _returnAddressViewModel = value;
                ReturnAddress = (_returnAddressViewModel?.FormattedAddress());
            }
        }

        [Reactive] public bool OptInMarketing { get; set; }
        public DateTime DefaultBirthday => new DateTime(1990, 1, 1);

        /// <summary>
        /// Each read of these command properties builds a new command and binds the delegate's
        /// method at that moment, so the delegate must be set before the view reads them.
        /// </summary>
        public ReactiveCommand<Unit, Unit> CancelCommand
        {
            get
            {
                return ReactiveCommand.Create(Delegate.OnCancelClicked);
            }
        }

        public ReactiveCommand<Unit, Unit> SaveCommand
        {
            get
            {
                return ReactiveCommand.CreateFromTask(SaveProfileAsync);
            }
        }

        public ReactiveCommand<Unit, Unit> ReturnAddressCommand
        {
            get
            {
                return ReactiveCommand.Create(Delegate.OnReturnAddressClicked);
            }
        }

        public ReactiveCommand<Unit, Unit> ConsultCGUCommand
        {
            get
            {
                return ReactiveCommand.Create(Delegate.OnConsultCGUClicked);
            }
        }

        public ReactiveCommand<Unit, Unit> ToggleMarketingSwitchCommand
        {
            get
            {
                // Only flips the local flag; the server sees the choice only when SaveCommand
                // sends OptinMarketing.
                return ReactiveCommand.Create(() =>
                {
                    OptInMarketing = !OptInMarketing;
                });
            }
        }

        public ReactiveCommand<Unit, Unit> GetUserInfosCommand
        {
            get
            {
                return ReactiveCommand.CreateFromTask(GetUserInfosAsync);
            }
        }

        public IEditAccountViewModelDelegate? Delegate
        {
            // The getter is private, so only this class calls the delegate. TryGetTarget leaves
            // the variable null when nothing was set or the target has been collected.
            private get
            {
                IEditAccountViewModelDelegate? @delegate = null;
                _weakDelegate?.TryGetTarget(out @delegate);
                return @delegate;
            }
            set
            {
                // Every assignment wraps the value in a new weak reference, including null, which
                // makes the getter return null.
                _weakDelegate = new WeakReference<IEditAccountViewModelDelegate>(value);
            }
        }

        #region Services

        private IPostcardClient Client { get; }
        private IMapper Mapper { get; }
        private IUserInfosSettings UserInfosSettings { get; }
        private IExceptionsInteractionHandler ExceptionsHandler { get; }
        private IConnectivityService ConnectivityService { get; }
        private IDispatcherHelper DispatcherHelper { get; }
        private IAppInfosService AppInfosService { get; }

        #endregion

        #region Constructors

        public EditAccountViewModel()
        {
        }

        /// <summary>
        /// Used when services are injected. The parameterless constructor leaves the services,
        /// ReturnAddressViewModel and the birthday pipeline unset.
        /// </summary>
        public EditAccountViewModel(
            IPostcardClient client,
            IMapper mapper,
            IUserInfosSettings userInfosSettings,
            IExceptionsInteractionHandler exceptionsHandler,
            IConnectivityService connectivityService,
            IDispatcherHelper dispatcherHelper,
            IAppInfosService appInfosService)
        {
            Client = client;
            Mapper = mapper;
            UserInfosSettings = userInfosSettings;
            ExceptionsHandler = exceptionsHandler;
            ConnectivityService = connectivityService;
            DispatcherHelper = dispatcherHelper;
            AppInfosService = appInfosService;
            // Starts with an empty return address, so SaveProfileAsync can read Street and
            // PhoneNumber before any address has been loaded.
            ReturnAddressViewModel = new ReturnAddressViewModel();

            // BirthdayFormatted follows BirthDate. The stored date is treated as UTC, converted to
            // local time and shown as day/month/year.
            _birthdayFormatted = this.WhenAnyValue(vm => vm.BirthDate).Select(d =>
            {
                if (d != null)
                {
                    // SpecifyKind relabels the value as UTC without shifting it, so ToLocalTime
                    // applies the device offset. For example, 1990-01-01 00:00 on a device at
                    // UTC-5 becomes 31/12/1989.
                    return (DateTime?)DateTime.SpecifyKind((DateTime)d, DateTimeKind.Utc).ToLocalTime();
                }

                return d;
            }).Select(d =>
            {
                const string STYLE = "dd/MM/yyyy";
                // InvariantCulture keeps the slash separators whatever the device culture is; a
                // null date yields a null string.
                return d?.ToString(STYLE, CultureInfo.InvariantCulture);
            }).ToProperty(this, vm => vm.BirthdayFormatted);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Prefers the cached user infos and only calls the API, with the app's user info version,
        /// when the cache is null.
        /// </summary>
        private async Task GetUserInfosAsync()
        {
            // Raised through DispatcherHelper, while the finally block clears it directly.
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                IsLoading = true;
            });

            try
            {
                var userInfos = UserInfosSettings.CachedUserInfos;
                if (userInfos == null)
                {
                    var userInfosBindingModel = await Client.Account.UserInfosAsync(AppInfosService.UserInfoVersion);
                    userInfos = Mapper.Map<UserInfos>(userInfosBindingModel);
                }

                FirstName = userInfos.FirstName;
                Lastname = userInfos.LastName;
                BirthDate = userInfos.Birthday;
                OptInMarketing = userInfos.OptinMarketing;
                var returnAddress = userInfos.ReturnAddress;
                // Without a stored return address, the current ReturnAddressViewModel is kept
                // unchanged. The phone number is taken from the user infos, not from the address.
                if (returnAddress != null)
                {
                    ReturnAddressViewModel = new ReturnAddressViewModel()
                    {
                        FirstName = returnAddress.FirstName,
                        LastName = returnAddress.LastName,
                        BuildingName = returnAddress.BuildingName,
                        PhoneNumber = userInfos.PhoneNumber,
                        Company = returnAddress.Company,
                        Street = returnAddress.Street,
                        Number = returnAddress.Number,
                        Box = returnAddress.Box,
                        CityName = returnAddress.City,
                        CountryName = returnAddress.CountryName,
                        PostalCode = returnAddress.PostalCode
                    };
                }

                // Writing back caches an API response for the next call; on a cache hit this
                // reassigns the same object.
                UserInfosSettings.CachedUserInfos = userInfos;
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    IsLoading = false;
                });
            }
            catch (RequestFailedException e)
            {
                ExceptionsHandler.Handle(e);
            }
             finally
            {
                // Runs after success, after a handled request failure and after any other
                // exception, which still propagates to the command.
                IsLoading = false;
            }
        }

        /// <summary>
        /// Returns early when the connectivity check fails, before IsLoading is raised. Otherwise
        /// it sends the update and, if no RequestFailedException occurs, tells the delegate the
        /// save finished.
        /// </summary>
        private async Task SaveProfileAsync()
        {
            if (!ConnectivityService.CheckConnectivity(null, OnNoInternetConnection)) return;
            IsLoading = true;

            try
            {
                // PhoneNumber is taken from the return address view model even when no address is
                // sent, mirroring how GetUserInfosAsync copied it there.
                var userInfosToUpdate = new UserInfosUpdateBindingModel
                {
                    FirstName = FirstName,
                    LastName = Lastname,
                    Birthday = BirthDate,
                    PhoneNumber = ReturnAddressViewModel.PhoneNumber,
                    OptinMarketing = OptInMarketing,
                };

                // The return address is sent only when a street is present; otherwise
                // ReturnAddress stays unset in the update. When it is sent, Country must be
                // non-null, because its code and name are read.
                if (!string.IsNullOrEmpty(ReturnAddressViewModel.Street))
                {
                    userInfosToUpdate.ReturnAddress = new ReturnAddressBindingModel()
                    {
                        FirstName = ReturnAddressViewModel.FirstName,
                        LastName = ReturnAddressViewModel.LastName,
                        BuildingName = ReturnAddressViewModel.BuildingName,
                        Company = ReturnAddressViewModel.Company,
                        Street = ReturnAddressViewModel.Street,
                        Number = ReturnAddressViewModel.Number,
                        State = ReturnAddressViewModel.State,
                        Box = ReturnAddressViewModel.Box,
                        PostalCode = ReturnAddressViewModel.PostalCode,
                        City = ReturnAddressViewModel.CityName,
                        Country = new Api.BindingModels.CountryBindingModel
                        {
                            CodeISO = ReturnAddressViewModel.Country.CountryCode,
                            Name = ReturnAddressViewModel.Country.Name,
                        }
                    };
                }

                // Posts the update for the app's user info version; the mapped response becomes
                // the new cache entry.
                var userInfosBindingModel = await Client.Account.UpdateUserInfosAsync(AppInfosService.UserInfoVersion, userInfosToUpdate);

                // A null response keeps the previous cache, and the delegate is still notified
                // below.
                if (userInfosBindingModel != null)
                {
                    var userInfos = Mapper.Map<UserInfos>(userInfosBindingModel);
                    UserInfosSettings.CachedUserInfos = userInfos;
                }

                // Reached only when the update call did not throw; a RequestFailedException skips
                // this notification.
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    Delegate?.OnSaveClicked();
                });
            }
            catch (RequestFailedException e)
            {
                ExceptionsHandler.Handle(e);
            }
            finally
            {
                IsLoading = false;
            }
        }

        /// <summary>
        /// Called when the connectivity check fails. It runs a newly built cancel command, which
        /// invokes the delegate's cancel handler, then reports the missing connection and clears
        /// IsLoading through the dispatcher.
        /// </summary>
        private void OnNoInternetConnection()
        {
            // The empty subscription is what triggers execution, since the observable returned by
            // Execute does nothing until subscribed.
            CancelCommand.Execute().Subscribe(_ => { });
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                Delegate?.OnNoInternet();
                IsLoading = false;
            });
        }

        #endregion
    }
}
