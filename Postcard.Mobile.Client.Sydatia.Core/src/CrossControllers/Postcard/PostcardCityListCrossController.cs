/*
 * Links a city list view model to a delegate. Setting ViewModel registers this controller as the
 * view model's delegate. City clicks are passed on to the controller's own delegate on the UI
 * thread. GetCityAsync supplies the city list. The delegate is held only by a weak reference.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Postcard.Mobile.Client.Sydatia.Core.CrossControllers;
using Postcard.Mobile.Client.Sydatia.Core.Delegate.Recipients;
using Postcard.Mobile.Client.Sydatia.Core.Services;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.City;

namespace Postcard.Mobile.Client.Sydatia.Core.CrossControllers.Postcard
{
    public class PostcardCityListCrossController : BaseCrossController<CityViewModel>, ICityViewModelDelegate
    {
        /// <summary>
        /// A weak reference, so the controller does not keep its delegate alive; the getter returns
        /// null before any set and after the target has been collected.
        /// </summary>
        private WeakReference<ICityCrossControllerDelegate> _weakDelegate;
        public ICityCrossControllerDelegate Delegate
        {
            get
            {
                ICityCrossControllerDelegate v = null;
                _weakDelegate?.TryGetTarget(out v);
                return v;
            }
            set
            {
                _weakDelegate = new WeakReference<ICityCrossControllerDelegate>(value);
            }
        }
        private IDispatcherHelper DispatcherHelper { get; }
        public ICityService CityService { get; }

        public PostcardCityListCrossController(IDispatcherHelper dispatcherHelper,
            ICityService cityService)
        {
            DispatcherHelper = dispatcherHelper;
            CityService = cityService;
        }

        public override CityViewModel ViewModel
        {
            get => base.ViewModel;
            // Assigning the current instance again does nothing. Otherwise the previous view model
            // is detached first, so it stops calling back into this controller before the new one
            // is attached.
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
        /// <summary>
        /// Hands the call to the UI thread through the dispatcher; Delegate is read inside the
        /// callback, so a delegate collected in the meantime is skipped.
        /// </summary>
        public void OnCityClick(CityItemViewModel city)
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                Delegate?.CityClick(city);
            });
        }
        public Task<List<CityItemViewModel>> GetCityAsync()
        {
            // Asks the service for cities under the fixed country code "BE".
            return CityService.ToListWithCountryCodeAsync("BE");
        }
    }
}
