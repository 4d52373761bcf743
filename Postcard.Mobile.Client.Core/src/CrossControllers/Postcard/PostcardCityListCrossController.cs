/*
 * Connects a city view model to a delegate for the postcard's city list: the controller makes
 * itself the view model's delegate, forwards city clicks to its own delegate on the UI thread, and
 * loads the city list through the city service. The delegate is held through a weak reference, so
 * the controller does not keep it alive.
 */
using Postcard.Mobile.Client.Core.Delegate.Recipients;
using Postcard.Mobile.Client.Core.Services.Interfaces;
using Postcard.Mobile.Client.Core.ViewModels.City;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Postcard.Mobile.Client.Core.Services;

namespace Postcard.Mobile.Client.Core.CrossControllers.Postcard
{
    public class PostcardCityListCrossController : BaseCrossController<CityViewModel>, ICityViewModelDelegate
    {
        #region Fields
        private WeakReference<ICityCrossControllerDelegate> _weakDelegate;
        #endregion

        #region Properties

        private IDispatcherHelper DispatcherHelper { get; }
        public ICityService CityService { get; }

        /// <summary>
        /// Returns null when no delegate was set or when its target has been collected.
        /// </summary>
        public ICityCrossControllerDelegate Delegate
        {
            get
            {
                ICityCrossControllerDelegate result = null;
                _weakDelegate?.TryGetTarget(out result);
                return result;
            }
            set => _weakDelegate = new WeakReference<ICityCrossControllerDelegate>(value);
        }

        /// <summary>
        /// Setting a new value detaches this controller from the previous view model first; a null
        /// value leaves base.ViewModel unchanged, so the old instance stays stored but is no longer
        /// wired to this controller.
        /// </summary>
        public override CityViewModel ViewModel
        {
            get => base.ViewModel;
            set
            {
                if (ViewModel == value)
                    return;

                if (ViewModel != null)
                    ViewModel.Delegate = null;

                if (value == null)
                    return;

                base.ViewModel = value;
                base.ViewModel.Delegate = this;
            }
        }
        #endregion

        #region Constructors

        public PostcardCityListCrossController(IDispatcherHelper dispatcherHelper, ICityService cityService)
        {
            DispatcherHelper = dispatcherHelper;
            CityService = cityService;
        }
        #endregion

        #region Methods
        public void OnCityClick(CityItemViewModel city) => DispatcherHelper.CheckBeginInvokeOnUI(()
            => Delegate?.CityClick(city));

        /// <summary>
        /// Always requests the cities for the fixed country code "BE" and returns the service's
        /// list unchanged.
        /// </summary>
        public Task<List<CityItemViewModel>> GetCityAsync() => CityService.ToListWithCountryCodeAsync("BE");

        #endregion
    }
}
