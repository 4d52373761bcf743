/*
 * Wraps the list of overlay subjects for the overlay menu. The list can be set only through the
 * constructor, and the parameterless constructor leaves it null.
 */
using System.Collections.Generic;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Customization;
using Postcard.Mobile.Client.Sydatia.Core.Models.Resources.Overlay;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Customization
{
    public class OverlayMenuViewModel
    {

        public OverlayMenuViewModel()
        {
        }

        public OverlayMenuViewModel(IList<OverlaySubject> overlaySubjects)
        {
            OverlaySubjects = overlaySubjects;
        }

        public IList<OverlaySubject> OverlaySubjects { get; }
    }
}
