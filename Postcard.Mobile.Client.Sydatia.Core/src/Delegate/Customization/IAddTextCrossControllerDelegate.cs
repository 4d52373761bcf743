/*
 * Reports a selection in a sectioned list by section and row.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.Delegate.Customization
{
    public interface IAddTextCrossControllerDelegate
    {
        void SelectItemAt(int section, int row);
    }
}
