namespace Postcard.Mobile.Client.Core.ViewModels.Alert
{
    public enum AlertActionType
    {
        /// <summary>
        /// No title and close button.
        /// </summary>
        None,
        /// <summary>
        /// Single button
        /// </summary>
        Ok,
        /// <summary>
        /// Confirm Continue
        /// </summary>
        Continue,
        /// <summary>
        /// Go to Url
        /// </summary>
        Consult,
        /// <summary>
        /// Confirm Yes
        /// </summary>
        Yes,
        /// <summary>
        /// Refuse No
        /// </summary>
        No,
        /// <summary>
        /// Close Alert
        /// </summary>
        Close,
        /// <summary>
        /// Cancel Alert
        /// </summary>
        Cancel,
        /// <summary>
        /// Retry Alert
        /// </summary>
        Retry,
        /// <summary>
        /// Open device setting
        /// </summary>
        Settings,
        /// <summary>
        /// When user want delete their account
        /// </summary>
        DeleteMyAccount,
        /// <summary>
        /// Log out
        /// </summary>
        ChangeAccount
    }
}
