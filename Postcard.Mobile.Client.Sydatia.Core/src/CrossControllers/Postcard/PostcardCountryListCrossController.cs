/*
 * Links a country list view model to a weakly held delegate. Setting ViewModel registers this
 * controller as the view model's delegate, and country clicks are passed on to the controller's
 * delegate on the UI thread. GetCountriesAsync loads the list as CountryItemViewModel items.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Postcard.Mobile.Client.Sydatia.Core.CrossControllers;
using Postcard.Mobile.Client.Sydatia.Core.Delegate.Recipients;
using Postcard.Mobile.Client.Sydatia.Core.Services;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Country;

namespace Postcard.Mobile.Client.Sydatia.Core.CrossControllers.Postcard
{
    public class PostcardCountryListCrossController : BaseCrossController<CountryViewModel>, ICountryViewModelDelegate
    {
        /// <summary>
        /// A weak reference, so the controller does not keep the delegate alive; once the target is
        /// collected, reads return null.
        /// </summary>
        private WeakReference<ICountryCrossControllerDelegate> _weakDelegate;
        public override CountryViewModel ViewModel
        {
            get => base.ViewModel;
            // Assigning the same instance again does nothing; otherwise the previous view model is
            // detached first, so only one view model calls back here at a time.
            set
            {
                if (base.ViewModel == value)
                    return;

                if (base.ViewModel != null)
                    base.ViewModel.Delegate = null;

                if (value == null)
                    return;

                base.ViewModel = value;
                base.ViewModel.Delegate = this;
            }
        }
        public ICountryCrossControllerDelegate Delegate
        {
            // The getter is private, so only this controller reads the delegate; other code can
            // only assign it.
            private get
            {
                ICountryCrossControllerDelegate v = null;
                _weakDelegate?.TryGetTarget(out v);
                return v;
            }
            set
            {
                _weakDelegate = new WeakReference<ICountryCrossControllerDelegate>(value);
            }
        }
        private ICountryService CountryService { get; }
        private IDispatcherHelper DispatcherHelper { get; }
    
        public PostcardCountryListCrossController(ICountryService countryService, IDispatcherHelper dispatcherHelper)
        {
            CountryService = countryService;
            DispatcherHelper = dispatcherHelper;
        }

        /// <summary>
        /// Marshals to the UI thread through the dispatcher and reads Delegate inside the callback,
        /// so a delegate collected before the callback runs is skipped.
        /// </summary>
        public void OnCountryClick(CountryItemViewModel country)
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                Delegate?.CountryClick(country);
            });
        }
        public Task<List<CountryItemViewModel>> GetCountriesAsync()
        {
            // Passes true to the service's generic list method and projects the results to
            // CountryItemViewModel.
            return CountryService.ToListAsync<CountryItemViewModel>(true);
        }
    }
}
