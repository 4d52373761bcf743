namespace Postcard.Mobile.Client.Core.ViewModels
{
    using Quaritro.Xamarin.CrossPlatform;
    using Microsoft.Extensions.DependencyInjection;
    using Postcard.Mobile.Client.Localization;

    /// <summary>
    /// Base RxViewModel localized.
    /// </summary>
    public class BaseRxViewModelLocalized<TLocalizedModel> : BaseRxViewModel
    {
        /// <summary>
        /// The localized model.
        /// </summary>
        private TLocalizedModel _localizedModel;

        /// <summary>
        /// Gets the localized model.
        /// </summary>
        /// <value>The localized model.</value>
        public TLocalizedModel LocalizedModel => _localizedModel ?? (_localizedModel = ServiceLocator.Current.GetService<TLocalizedModel>());

        /// <summary>
        /// Initializes a new instance of the View Model base class.
        /// </summary>
        protected BaseRxViewModelLocalized()
        {
        }

        /// <summary>
        /// Initializes a new instance of the View Model base class.
        /// </summary>
        public BaseRxViewModelLocalized(TLocalizedModel localizeModel)
        {
            _localizedModel = localizeModel;
        }
    }
}
