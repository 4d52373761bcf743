/*
 * Controller for CustomizationContainerViewModel that adds nothing beyond what its base class
 * provides.
 */
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Customization;

namespace Postcard.Mobile.Client.Sydatia.Core.CrossControllers.Customization
{
	public class CustomizationContainerCrossController : BaseCrossController<CustomizationContainerViewModel>
	{
		public CustomizationContainerCrossController()
		{
		}
	}
}
