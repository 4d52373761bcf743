/*
 * Postcard parameters carrying only the identifier of the card to edit.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard
{
    public class PostcardCardEditViewModel : ParametersModel
    {
        public int CardId { get; set; }
    }
}
