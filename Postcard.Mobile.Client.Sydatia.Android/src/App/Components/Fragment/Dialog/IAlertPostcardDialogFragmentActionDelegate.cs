/*
 * Settable callbacks for an alert dialog's two buttons; each receives the dialog and a string id.
 */
namespace Postcard.Mobile.Client.Sydatia.Android.App.Components.Fragment.Dialog;

public interface IAlertPostcardDialogFragmentActionDelegate
{
    Action<IAlertPostcardDialogFragment, string> ClickActionOneButton { get; set; }

    Action<IAlertPostcardDialogFragment, string> ClickActionTwoButton { get; set; }
}
