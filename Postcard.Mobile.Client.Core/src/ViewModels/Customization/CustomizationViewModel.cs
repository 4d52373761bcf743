/*
 * Tracks which customization step is active and reports the photo-editor transform type that
 * belongs to that step. It also carries an AddTextViewModel for the text colour picker.
 */
using System;
using Postcard.Mobile.Client.Core.LocalizedModel.Customization;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable;
using ReactiveUI.Fody.Helpers;

namespace Postcard.Mobile.Client.Core.ViewModels.Customization
{
    public class CustomizationViewModel : BaseRxViewModelLocalized<CustomizationLocalizedModel>
    {
        public CustomizationViewModel()
            : this(new AddTextViewModel())
        {

        }

        public CustomizationViewModel(AddTextViewModel textColorViewModel)
        {
            TextColorViewModel = textColorViewModel;
        }

        /// <summary>
        /// A public field, so replacing it raises no change notification.
        /// </summary>
        public AddTextViewModel TextColorViewModel;

        [Reactive] public CustomizationStep CustomizationStep { get; set; }

        public int CardId { get; set; }

        /// <summary>
        /// Computed on each read from CustomizationStep. No notification is raised for this
        /// property itself, so bindings must re-read it after the step changes. Any step outside
        /// the four cases yields null.
        /// </summary>
        public Type CurrentFactoryType
        {
            get
            {
                switch (CustomizationStep)
                {
                    case CustomizationStep.AddText:
                        return typeof(DrawTextTransform);
                    case CustomizationStep.Filter:
                        return typeof(ImageFilterTransform);
                    case CustomizationStep.Overlay:
                        return typeof(DrawImageOvelayTransform);
                    case CustomizationStep.Stickers:
                        return typeof(DrawImageTransform);
                    default:
                        return null;
                }
            }
        }
    }
}
