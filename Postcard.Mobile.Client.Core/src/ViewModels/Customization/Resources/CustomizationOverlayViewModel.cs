/*
 * Overlay picker that starts with one new OverlaySubject, added after the base constructor has
 * created the empty ResourceSubjects list.
 */
using Postcard.Mobile.Client.Core.Models.Resources;

namespace Postcard.Mobile.Client.Core.ViewModels.Customization.Resources
{
    public class CustomizationOverlayViewModel : CustomizationResourceViewModel<OverlaySubject, Overlay>
    {
        public CustomizationOverlayViewModel() : base()
        {
            ResourceSubjects.Add(new OverlaySubject());
        }
    }
}
