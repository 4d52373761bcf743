/*
 * Empty delegate interface: implementers have no members to provide.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.Delegate.Customization
{
    public interface IAddTextViewModelDelegate
    {
    }
}
