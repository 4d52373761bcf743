/*
 * Overlay resource view model whose constructor adds one default OverlaySubject to
 * ResourceSubjects, so that list starts with an entry.
 */
using Postcard.Mobile.Client.Sydatia.Core.Models.Resources.Overlay;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Customization.Resources
{
    public class CustomizationOverlayViewModel :
        CustomizationResourceViewModel<OverlaySubject, Models.Resources.Overlay.Overlay>
    {
        public CustomizationOverlayViewModel()
        {
            ResourceSubjects.Add(new OverlaySubject());
        }
    }
}
