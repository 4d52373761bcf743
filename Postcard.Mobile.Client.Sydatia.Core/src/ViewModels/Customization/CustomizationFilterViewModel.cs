/*
 * Backs the filter step. It exposes a list of transform factories that starts empty, one
 * upper-cased localized label per filter, and save and close commands. Those commands forward to a
 * delegate that is held only weakly. The delegate can be set from outside but read only from
 * within this class, by the commands.
 */
using System;
using System.Collections.Generic;
using System.Reactive;
using Postcard.Mobile.Client.Sydatia.Core.CrossControllers.Customization;
using Postcard.Mobile.Client.Sydatia.Core.Delegate.Customization;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Customization;
using ReactiveUI;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Customization
{
    public class CustomizationFilterViewModel : BaseRxViewModelLocalized<CustomizationLocalizedModel>
    {

        public CustomizationFilterViewModel()
        {
            // The property has no setter, so this list instance is fixed for the object's
            // lifetime. Callers fill it in place.
            Filters = new List<CustomizationFilterCrossController.TransformFactory>();
        }

        #region Filters

        public List<CustomizationFilterCrossController.TransformFactory> Filters { get; }

        #endregion

        #region Delegate

        /// <summary>
        /// The setter is public and the getter private, so only the commands here read the
        /// delegate. The getter yields null once the target is collected or if it was never set.
        /// </summary>
        public ICustomizationFilterViewModelDelegate Delegate
        {
            private get
            {
                ICustomizationFilterViewModelDelegate @delegate = null;
                _weakDelegate?.TryGetTarget(out @delegate);
                return @delegate;
            }
            set =>
                _weakDelegate = new WeakReference<ICustomizationFilterViewModelDelegate>(value);
        }

        #endregion

        #region Control strings

        /// <summary>
        /// Each read looks up the localized string again and upper-cases it with the current
        /// culture. Nothing is cached.
        /// </summary>
        public string FilterNone => L.image_editor_filter_none.ToUpper();
        public string FilterSepia => L.image_editor_filter_sepia.ToUpper();
        public string FilterPolaroid => L.image_editor_filter_polaroid.ToUpper();
        public string FilterPastel => L.image_editor_filter_pastel.ToUpper();
        public string FilterEmboss => L.image_editor_filter_emboss.ToUpper();
        public string FilterSharpen => L.image_editor_filter_sharpen.ToUpper();
        public string FilterVintage => L.image_editor_filter_vintage.ToUpper();
        public string FilterMonochome => L.image_editor_filter_mono.ToUpper();
        public string FilterGrayScale => L.image_editor_filter_black.ToUpper();
        public string FilterCold => L.image_editor_filter_cold.ToUpper();
        public string FilterWarm => L.image_editor_filter_warm.ToUpper();

        #endregion Control strings
        #region Commands

        /// <summary>
        /// Expression-bodied, so every read of SaveCommand builds a new command instance. Bind it
        /// once rather than reading it repeatedly.
        /// </summary>
        public ReactiveCommand<Unit, Unit> SaveCommand => ReactiveCommand.Create(() =>
        {
            // When the delegate is gone, the null-conditional makes this a no-op.
            Delegate?.OnSaveClick();
        });

        private WeakReference<ICustomizationFilterViewModelDelegate> _weakDelegate;

        /// <summary>
        /// Like SaveCommand, a new command is created on each read. It invokes the delegate's
        /// OnCloseClick.
        /// </summary>
        public ReactiveCommand<Unit, Unit> CloseCommand => ReactiveCommand.Create(() =>
        {
            Delegate.OnCloseClick();
        });

        #endregion
    }
}
