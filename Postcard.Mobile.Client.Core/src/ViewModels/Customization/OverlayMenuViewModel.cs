/*
 * Holds the overlay subjects shown in the overlay menu. It also defines a localized menu-item base
 * whose title and icon name subclasses supply.
 */
using System.Collections.Generic;
using Postcard.Mobile.Client.Core.LocalizedModel.Customization;
using Postcard.Mobile.Client.Core.Models.Resources;

namespace Postcard.Mobile.Client.Core.ViewModels.Customization
{
    public class OverlayMenuViewModel
    {
        public IList<OverlaySubject> OverlaySubjects { get; }

        /// <summary>
        /// Leaves OverlaySubjects null.
        /// </summary>
        public OverlayMenuViewModel()
        {

        }

        public OverlayMenuViewModel(IList<OverlaySubject> overlaySubjects)
        {
            OverlaySubjects = overlaySubjects;
        }
    }

    public class OverlayMenuItemViewModel : BaseRxViewModelLocalized<OverlayMenuLocalizedModel>
    {
        /// <summary>
        /// Both properties are get-only and return null here unless a subclass overrides them.
        /// </summary>
        public virtual string Title { get; }
        public virtual string IconName { get; }

        public OverlayMenuItemViewModel()
        {

        }
    }
}
