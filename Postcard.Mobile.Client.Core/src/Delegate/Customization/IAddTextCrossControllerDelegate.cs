/*
 * A single callback that selects the item at a section and row.
 */
using System;
namespace Postcard.Mobile.Client.Core.Delegate.Customization
{
    public interface IAddTextCrossControllerDelegate
    {
        void SelectItemAt(int section, int row);
    }
}
