/*
 * Save and close clicks from the filter customization view model.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.Delegate.Customization
{
    public interface ICustomizationFilterViewModelDelegate
    {
        void OnSaveClick();

        void OnCloseClick();
    }
}
