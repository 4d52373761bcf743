/*
 * Base for one overlay menu entry. Title and IconName are virtual and read-only, and here they
 * stay null unless a derived class overrides them.
 */
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Customization;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Customization
{
    public class OverlayMenuItemViewModel : BaseRxViewModelLocalized<OverlayMenuLocalizedModel>
    {
        #region Binders

        public virtual string Title { get; }

        public virtual string IconName { get; }

        #endregion Binders
    }
}
