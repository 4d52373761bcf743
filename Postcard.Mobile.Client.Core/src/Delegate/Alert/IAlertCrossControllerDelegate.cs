/*
 * Callbacks for the primary and the second action of an alert.
 */
namespace Postcard.Mobile.Client.Core.Delegate.Alert
{
    public interface IAlertCrossControllerDelegate
    {
        void ActionClicked();
        void ActionTwoClicked();
    }
}
