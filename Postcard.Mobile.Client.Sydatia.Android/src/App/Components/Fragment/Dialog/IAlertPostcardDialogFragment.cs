namespace Postcard.Mobile.Client.Sydatia.Android.App.Components.Fragment.Dialog;

/// <summary>
/// An alert dialog fragment, as its delegates receive it with the id of the clicked action.
/// </summary>
public interface IAlertPostcardDialogFragment
{
}
