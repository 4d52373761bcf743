/*
 * Loads and saves the user's profile on the edit-account screen. GetUserInfosAsync fills the
 * reactive fields from the cached UserInfos, or from the account API when nothing is cached.
 * SaveProfileAsync sends those fields back to the server and stores the server's reply in the same
 * cache. Navigation and results are reported through a weakly held delegate, and UI-thread updates
 * go through IDispatcherHelper. IsLoading is raised at the start of each operation and cleared in
 * a finally block.
 */
using AutoMapper;
using FluentValidation;
using FluentValidation.Results;
using Postcard.Mobile.Api.BindingModels;
using Postcard.Mobile.Api.Client;
using Postcard.Mobile.Api.Client.Exceptions;
using Postcard.Mobile.Api.Enums;
using Postcard.Mobile.Client.Core.Delegate;
using Postcard.Mobile.Client.Core.Handler.Interfaces;
using Postcard.Mobile.Client.Core.LocalizedModel.Account;
using Postcard.Mobile.Client.Core.Models;
using Postcard.Mobile.Client.Core.Services;
using Postcard.Mobile.Client.Core.Services.Interfaces;
using Postcard.Mobile.Client.Core.Settings.Interfaces;
using Postcard.Mobile.Client.Core.ViewModels.ReturnAddress;
using Postcard.Mobile.Client.Core.Validators;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using System;
using System.Globalization;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;

namespace Postcard.Mobile.Client.Core.ViewModels.Account
{
    public class EditAccountViewModel : BaseRxViewModelLocalized<EditAccountLocalizedModel>, IActivatableViewModel
    {
        /// <summary>
        /// A weak reference, so the view model does not keep the delegate alive. The Delegate
        /// getter yields null when no delegate was set or it has been collected.
        /// </summary>
        private WeakReference<IEditAccountViewModelDelegate> _weakDelegate;
        public ViewModelActivator Activator { get; } = new ViewModelActivator();
        /// <summary>
        /// Built in the full constructor from BirthDate changes; BirthdayFormatted reads its
        /// current value.
        /// </summary>
        ObservableAsPropertyHelper<string> _birthdayFormatted;

        private IPostcardClient Client { get; }
        private IMapper Mapper { get; }
        private IUserInfosSettings UserInfosSettings { get; }
        private IExceptionsInteractionHandler ExceptionsHandler { get; }
        private IConnectivityService ConnectivityService { get; }
        private IDispatcherHelper DispatcherHelper { get; }
        private IAppInfosService AppInfosService { get; }

        public IEditAccountViewModelDelegate Delegate
        {
            private get
            {
                IEditAccountViewModelDelegate value = null;
                _weakDelegate?.TryGetTarget(out value);
                return value;
            }
            set
            {
                _weakDelegate = new WeakReference<IEditAccountViewModelDelegate>(value);
            }
        }

        [Reactive]
        public string FirstName { get; set; }
        [Reactive]
        public string Lastname { get; set; }
        [Reactive]
        public DateTime? BirthDate { get; set; }
        [Reactive]
        public bool IsLoading { get; set; }
        [Reactive]
        public string ReturnAddress { get; set; }
        public string BirthdayFormatted => _birthdayFormatted.Value;

        ReturnAddressViewModel _returnAddressViewModel;
        /// <summary>
        /// Setting this also updates the ReturnAddress display string from FormattedAddress;
        /// assigning null clears it to null.
        /// </summary>
        public ReturnAddressViewModel ReturnAddressViewModel
        {
            get => _returnAddressViewModel;
            set
            {
                _returnAddressViewModel = value;
                ReturnAddress = _returnAddressViewModel?.FormattedAddress();
            }
        }
        [Reactive]
        public bool OptInMarketing { get; set; }

        public DateTime DefaultBirthday => new DateTime(1990, 1, 1);

        /// <summary>
        /// Expression-bodied, so each access builds a new command and reads Delegate at that
        /// moment.
        /// </summary>
        public ReactiveCommand<Unit, Unit> CancelCommand => ReactiveCommand.Create(Delegate.OnCancelClicked);
        public ReactiveCommand<Unit, Unit> SaveCommand => ReactiveCommand.CreateFromTask(SaveProfileAsync);
        public ReactiveCommand<Unit, Unit> ReturnAddressCommand => ReactiveCommand.Create(Delegate.OnReturnAddressClicked);
        public ReactiveCommand<Unit, Unit> ConsultCGUCommand => ReactiveCommand.Create(Delegate.OnConsultCGUClicked);
        public ReactiveCommand<Unit, Unit> ToggleMarketingSwitchCommand => ReactiveCommand.Create(() => { OptInMarketing = !OptInMarketing; });

        public ReactiveCommand<Unit, Unit> GetUserInfosCommand => ReactiveCommand.CreateFromTask(GetUserInfosAsync);

        /// <summary>
        /// Sets up nothing: the services, the default return address and the formatted-birthday
        /// pipeline exist only after the constructor below runs.
        /// </summary>
        public EditAccountViewModel()
        {

        }

        public EditAccountViewModel(IPostcardClient client, IMapper mapper, IUserInfosSettings userInfosSettings, IExceptionsInteractionHandler exceptionsHandler, IConnectivityService connectivityService, IDispatcherHelper dispatcherHelper, IAppInfosService appInfosService)
        {
            Client = client;
            Mapper = mapper;
            UserInfosSettings = userInfosSettings;
            ExceptionsHandler = exceptionsHandler;
            ConnectivityService = connectivityService;
            DispatcherHelper = dispatcherHelper;
            AppInfosService = appInfosService;

            // Starts with an empty address so SaveProfileAsync can read its fields before any
            // profile has been loaded.
            ReturnAddressViewModel = new ReturnAddressViewModel();

            // Treats BirthDate as UTC, converts it to local time, then formats it as dd/MM/yyyy.
            // For example, 1990-01-01 00:00 shows as "01/01/1990" in a UTC+2 zone but "31/12/1989"
            // in UTC-5. A null BirthDate yields null.
            _birthdayFormatted = this.WhenAnyValue(vm => vm.BirthDate)
                .Select(d =>
                {
                    if(d.HasValue)
                        return DateTime.SpecifyKind(d.Value, DateTimeKind.Utc).ToLocalTime();

                    return d;
                })
                .Select(d => d?.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture))
                .ToProperty(this, vm => vm.BirthdayFormatted);
        }

        async Task GetUserInfosAsync()
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() => IsLoading = true);

            try
            {
                // The cache is checked first, so the API is called only when nothing has been
                // cached yet.
                var userInfo = UserInfosSettings.CachedUserInfos;
                if (userInfo == null)
                {
                    var bindingResult = await Client.Account.UserInfosAsync(AppInfosService.UserInfoVersion);

                    userInfo = Mapper.Map<UserInfosBindingModel, UserInfos>(bindingResult);
                }

                FirstName = userInfo.FirstName;
                Lastname = userInfo.LastName;
                BirthDate = userInfo.Birthday;
                OptInMarketing = userInfo.OptinMarketing;

                // The return address is replaced only when the stored one exists; its phone number
                // comes from the user record, not from the address.
                var returnAddress = userInfo.ReturnAddress;
                if (returnAddress != null)
                {
                    ReturnAddressViewModel = new ReturnAddressViewModel
                    {
                        FirstName = returnAddress.FirstName,
                        LastName = returnAddress.LastName,
                        BuildingName = returnAddress.BuildingName,
                        PhoneNumber = userInfo.PhoneNumber,
                        Company = returnAddress.Company,
                        Street = returnAddress.Street,
                        Number = returnAddress.Number,
                        Box = returnAddress.Box,
                        CityName = returnAddress.City,
                        CountryName = returnAddress.CountryName,
                        PostalCode = returnAddress.PostalCode
                    };
                }

                // Writes the result back so later loads skip the network, including when it was
                // just fetched.
                UserInfosSettings.CachedUserInfos = userInfo;

                DispatcherHelper.CheckBeginInvokeOnUI(() => IsLoading = false);
            }
            catch (RequestFailedException exception)
            {
                ExceptionsHandler.Handle(exception);
            }
            finally
            {
                // Clears the flag directly on every path, including failures, after the dispatched
                // reset above.
                IsLoading = false;
            }
        }

        async Task SaveProfileAsync()
        {
            // The body runs only when CheckConnectivity returns true; otherwise
            // OnNoInternetConnection is passed as the callback for the no-network case.
            if (ConnectivityService.CheckConnectivity(onHasConnectivity: null, onNoConnectivity: OnNoInternetConnection))
            {
                IsLoading = true;

                try
                {
                    var model = new UserInfosUpdateBindingModel
                    {
                        FirstName = FirstName,
                        LastName = Lastname,
                        Birthday = BirthDate,
                        PhoneNumber = ReturnAddressViewModel.PhoneNumber,
                        OptinMarketing = OptInMarketing
                    };

                    // The address block is sent only when a street is filled in. In that case
                    // Country must be set, because its code and name are read without a null
                    // check.
                    if(!string.IsNullOrEmpty(ReturnAddressViewModel.Street))
                    {
                        model.ReturnAddress = new ReturnAddressBindingModel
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
                            Country = new CountryBindingModel
                            {
                                CodeISO = ReturnAddressViewModel.Country.CountryCode,
                                Name = ReturnAddressViewModel.Country.Name,
                            }
                        };
                    }

                    var bindingResult = await Client.Account.UpdateUserInfosAsync(AppInfosService.UserInfoVersion, model);

                    // The cache is refreshed only when the server returns a body; otherwise the
                    // old cached values stay.
                    if (bindingResult != null)
                    {
                        var updatedUserInfos = Mapper.Map<UserInfosBindingModel, UserInfos>(bindingResult);
                        UserInfosSettings.CachedUserInfos = updatedUserInfos;
                    }

                    // Reached only after the update call returns without throwing, so the delegate
                    // hears about the save only on success.
                    DispatcherHelper.CheckBeginInvokeOnUI(() => Delegate?.OnSaveClicked());
                }
                catch (RequestFailedException exception)
                {
                    ExceptionsHandler.Handle(exception);
                }
                finally
                {
                    IsLoading = false;
                }
            }
        }

        /// <summary>
        /// Runs the cancel action first, then on the UI thread tells the delegate there is no
        /// network and clears IsLoading.
        /// </summary>
        private void OnNoInternetConnection()
        {
            CancelCommand.Execute().Subscribe();
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
                                {
                                    Delegate?.OnNoInternet();
                                    IsLoading = false;
                                });
        }
    }
}
