/*
 * Supplies the filter screen with a list of filter transform factories, upper-cased localized
 * labels for each filter, and Save and Close commands. The commands forward to a delegate that is
 * held weakly.
 */
using Postcard.Mobile.Client.Core.Delegate.Customization;
using Postcard.Mobile.Client.Core.Services.Navigation;
using Postcard.Mobile.Client.Core.ViewModels.Base;
using Postcard.Mobile.Client.Core.ViewModels.Cards;
using Postcard.Mobile.Client.Core.CrossControllers.Customization;
using Postcard.Mobile.Client.Core.LocalizedModel.Customization;
using System;
using System.Collections.Generic;
using System.Reactive;
using ReactiveUI;
using System.Linq.Expressions;
using Postcard.Mobile.Client.Localization;

namespace Postcard.Mobile.Client.Core.ViewModels.Customization
{
    public class CustomizationFilterViewModel : BaseRxViewModelLocalized<CustomizationLocalizedModel>
    {
        private WeakReference<ICustomizationFilterViewModelDelegate> _weakDelegate;
        /// <summary>
        /// The getter is private, so only this class's commands read the delegate. The getter
        /// returns null once the target has been collected.
        /// </summary>
        public ICustomizationFilterViewModelDelegate Delegate
        {
            private get
            {
                ICustomizationFilterViewModelDelegate returnValue = null;
                _weakDelegate?.TryGetTarget(out returnValue);
                return returnValue;
            }
            set
            {
                _weakDelegate = new WeakReference<ICustomizationFilterViewModelDelegate>(value);
            }
        }

        public CustomizationFilterViewModel()
        {
            // The list is created empty and Filters has no setter. Callers therefore fill this
            // same instance rather than replacing it.
            Filters = new List<CustomizationFilterCrossController.TransformFactory>();
        }

        public List<CustomizationFilterCrossController.TransformFactory> Filters { get; }

        /// <summary>
        /// Each label reads the localized string on every access and upper-cases it with the
        /// current culture's rules. Switching language is therefore reflected on the next read.
        /// </summary>
        public string FilterNone { get => L.image_editor_filter_none.ToUpper(); }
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

        /// <summary>
        /// Being expression-bodied, each read of a command property builds a new ReactiveCommand.
        /// The null second argument supplies no canExecute observable, so the command is always
        /// executable.
        /// </summary>
        public ReactiveCommand<Unit, Unit> SaveCommand
             => ReactiveCommand.Create(() => Delegate?.OnSaveClick(), null);
        public ReactiveCommand<Unit, Unit> CloseCommand
             => ReactiveCommand.Create(() => Delegate.OnCloseClick(), null);
    }
}
