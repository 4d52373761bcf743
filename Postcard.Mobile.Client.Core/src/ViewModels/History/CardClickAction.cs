/*
 * Actions a history card can take; Edit is zero, the default.
 */
namespace Postcard.Mobile.Client.Core.ViewModels.History
{
    public enum CardClickAction
    {
        Edit,
        Send,
        ReSend,
        Delete,
        Cancel
    }
}
