/*
 * Declares a single parameterless AddRecipient request for the implementer to handle.
 */
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Recipients;

namespace Postcard.Mobile.Client.Sydatia.Core.Delegate.Recipients;

public interface IRecipientCrossControllerDelegate
{
    public void AddRecipient();
}
