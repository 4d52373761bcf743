/*
 * Single parameterless callback asking the controller to add a recipient.
 */
namespace Postcard.Mobile.Client.Core.Delegate.Recipients
{
    public interface IRecipientCrossControllerDelegate
    {
        void AddRecipient();
    }
}
