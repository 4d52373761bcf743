/*
 * Save and close callbacks from the filter view model, both without arguments.
 */
namespace Postcard.Mobile.Client.Core.Delegate.Customization
{
    public interface ICustomizationFilterViewModelDelegate
    {
        void OnSaveClick();
        void OnCloseClick();
    }
}
