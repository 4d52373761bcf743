/*
 * Lists the card click actions: edit, send, resend, delete and cancel.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.History;

public enum CardClickAction
{
    Edit,
    Send,
    ReSend,
    Delete,
    Cancel
}
