/*
 * Keeps the customization screen's Title in step with the current CustomizationStep. Assigning the
 * step raises change notification through ReactiveUI and then looks up the matching localized
 * title.
 */
using Postcard.Mobile.Client.Core.Services.Navigation;
using Postcard.Mobile.Client.Core.Models.Card;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Postcard.Mobile.Client.Core.LocalizedModel.Customization;

namespace Postcard.Mobile.Client.Core.ViewModels.Customization
{
    public class CustomizationContainerViewModel : BaseRxViewModelLocalized<CustomizationLocalizedModel>
    {
        private CustomizationStep _customizationStep;

        [Reactive] public string Title { get; set; }

        public int CardId { get; set; }

        public CustomizationStep CustomizationStep
        {
            get { return _customizationStep; }
            // The title is reassigned on every set, including when the value is unchanged.
            set
            {
                this.RaiseAndSetIfChanged(ref _customizationStep, value);
                SetTitleForStep(value);
            }
        }

        /// <summary>
        /// Maps each known step to its localized title. Any other step value returns early, so
        /// Title keeps whatever it held before.
        /// </summary>
        void SetTitleForStep(CustomizationStep step)
        {
            switch (step)
            {
                case CustomizationStep.Filter:
                    Title = LocalizedModel.FilterTitle;
                    break;

                case CustomizationStep.Overlay:
                    Title = LocalizedModel.OverlayTitle;
                    break;

                case CustomizationStep.AddText:
                    Title = LocalizedModel.AddText;
                    break;
                case CustomizationStep.Stickers:
                    Title = LocalizedModel.StickersTitle;
                    break;
                default:
                    return;
            }
        }
    }
}
