/*
 * Binds a customization container view model to the shared cross-controller base without adding
 * any behavior of its own.
 */
namespace Postcard.Mobile.Client.Core.CrossControllers.Customization
{
    public class CustomizationContainerCrossController
        : BaseCrossController<ViewModels.Customization.CustomizationContainerViewModel>
    {
        public CustomizationContainerCrossController()
            : base()
        {
        }
    }
}
