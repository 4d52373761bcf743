/*
 * Lists alert button actions.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Alert
{
    public enum AlertActionType
    {
        None,
        /// <summary>
        /// Hidden and None share the value 0, so they compare equal.
        /// </summary>
        Hidden = None,
        Ok,
        Continue,
        Consult,
        Yes,
        No,
        Close,
        Cancel,
        Retry,  
        Settings,
        DeleteMyAccount,
        ChangeAccount
    }
}
