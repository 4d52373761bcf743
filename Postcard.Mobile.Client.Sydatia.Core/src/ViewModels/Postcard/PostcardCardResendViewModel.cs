/*
 * Postcard parameters carrying only the identifier of the order to resend.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard
{
    public class PostcardCardResendViewModel : ParametersModel
    {
        public int OrderId { get; set; }
    }
}
