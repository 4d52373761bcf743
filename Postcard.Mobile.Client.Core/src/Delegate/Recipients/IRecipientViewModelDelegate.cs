/*
 * Single callback raised when the add-recipient action is tapped.
 */
namespace Postcard.Mobile.Client.Core.Delegate.Recipients
{
    public interface IRecipientViewModelDelegate
    {
        void OnAddRecipientClick();
    }
}
