/*
 * Tracks which customization step is showing and keeps Title matched to it. Setting
 * CustomizationStep stores the value with a change notification and then looks up the localized
 * title for that step.
 */
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Customization;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Customization
{
    public class CustomizationContainerViewModel : BaseRxViewModelLocalized<CustomizationLocalizedModel>
    {

        #region Binders

        [Reactive]
        public string Title { get; set; }

        private CustomizationStep _customizationStep;

        #endregion

        public int CardId { get; set; }

        public CustomizationStep CustomizationStep
        {
            get => _customizationStep;
            set
            {
                // Only raises a notification when the value actually changes. The title lookup on
                // the next line runs on every assignment, though.
                this.RaiseAndSetIfChanged(ref _customizationStep, value);
                SetTitleForStep(value);
            }
        }

        private void SetTitleForStep(CustomizationStep step)
        {
            // A step outside the four cases below leaves Title unchanged.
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
            }
        }
    }
}
