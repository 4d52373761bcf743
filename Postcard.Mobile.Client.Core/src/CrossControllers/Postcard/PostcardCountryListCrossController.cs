/*
 * Backs a country picker: the country list is loaded from the country service, and a tapped
 * country is reported on the UI thread to a weakly held platform delegate. Assigning ViewModel
 * registers this controller as the view model's delegate and unregisters it from the previous one,
 * which is how OnCountryClick gets called.
 */
using Postcard.Mobile.Client.Core.Delegate.Recipients;
using Postcard.Mobile.Client.Core.Services.Interfaces;
using Postcard.Mobile.Client.Core.ViewModels.Country;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Postcard.Mobile.Client.Core.Services;

namespace Postcard.Mobile.Client.Core.CrossControllers.Postcard
{
    public class PostcardCountryListCrossController : BaseCrossController<CountryViewModel>, ICountryViewModelDelegate
    {
        #region Fields
        private WeakReference<ICountryCrossControllerDelegate> _weakDelegate;

        #endregion

        #region Properties
        public override CountryViewModel ViewModel
        {
            get => base.ViewModel;
            set
            {
                if (ViewModel == value)
                    return;

                // The previous view model is detached before the new one is attached, so it no
                // longer calls back here.
                if (ViewModel != null)
                    ViewModel.Delegate = null;

                // Unlike the other branch, null also clears the base view model, leaving the
                // controller with none.
                if (value == null)
                {
                    base.ViewModel = null;
                    return;
                }

                base.ViewModel = value;
                base.ViewModel.Delegate = this;
            }
        }

        public ICountryCrossControllerDelegate Delegate
        {
            private get
            {
                ICountryCrossControllerDelegate result = null;
                // Null-conditional, so reading Delegate before it was ever set returns null
                // instead of throwing.
                _weakDelegate?.TryGetTarget(out result);
                return result;
            }
            set => _weakDelegate = new WeakReference<ICountryCrossControllerDelegate>(value);
        }

        private ICountryService CountryService { get; }
        private IDispatcherHelper DispatcherHelper { get; }
        #endregion

        #region Constructors

        public PostcardCountryListCrossController(ICountryService countryService, IDispatcherHelper dispatcherHelper)
        {
            CountryService = countryService;
            DispatcherHelper = dispatcherHelper;
        }
        #endregion

        #region Methods
        /// <summary>
        /// The delegate is read inside the UI callback, so if it has been collected by then the
        /// click is dropped.
        /// </summary>
        public void OnCountryClick(CountryItemViewModel country) => DispatcherHelper.CheckBeginInvokeOnUI(()
            => Delegate?.CountryClick(country));

        public Task<List<CountryItemViewModel>> GetCountriesAsync() => CountryService.ToListAsync<CountryItemViewModel>(true);

        #endregion
    }
}
