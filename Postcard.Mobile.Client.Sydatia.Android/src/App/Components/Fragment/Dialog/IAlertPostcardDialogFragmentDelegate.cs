/*
 * Method form of the two alert button callbacks; when no id is passed, it is null.
 */
namespace Postcard.Mobile.Client.Sydatia.Android.App.Components.Fragment.Dialog;

public interface IAlertPostcardDialogFragmentDelegate
{
    void ClickActionOneButton(IAlertPostcardDialogFragment sender, string? id = null);

    void ClickActionTwoButton(IAlertPostcardDialogFragment sender, string? id = null);
}
