/*
 * Holds the current customization step, with change notification, and maps that step to the
 * transform type it edits. It also keeps a palette view model, which is either passed in or newly
 * created.
 */
using System;
using Quaritro.Xamarin.PhotoEditor.Transforms;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Customization;
using ReactiveUI.Fody.Helpers;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Customization
{
    public class CustomizationViewModel : BaseRxViewModelLocalized<CustomizationLocalizedModel>
    {

        public CustomizationViewModel() : this(new AddTextViewModel())
        {
        }


        public CustomizationViewModel(AddTextViewModel textColorViewModel)
        {
            TextColorViewModel = textColorViewModel;
        }

        [Reactive]
        public CustomizationStep CustomizationStep { get; set; }

        public int CardId { get; set; }

        /// <summary>
        /// Computed on every read from CustomizationStep, so it always follows the current step. A
        /// step value outside the four cases returns null, so callers must handle a null Type.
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

        /// <summary>
        /// Plain public field rather than a reactive property, so reassigning it raises no change
        /// notification.
        /// </summary>
        public AddTextViewModel TextColorViewModel;
    }
}
