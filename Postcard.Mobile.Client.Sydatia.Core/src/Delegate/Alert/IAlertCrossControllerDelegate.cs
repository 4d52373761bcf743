/*
 * Callbacks for the first and second action buttons of an alert.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.Delegate.Alert
{
    public interface IAlertCrossControllerDelegate
    {
        void ActionClicked();

        void ActionTwoClicked();
    }
}
