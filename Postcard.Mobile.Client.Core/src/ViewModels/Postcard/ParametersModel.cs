/*
 * Navigation parameter types that share an empty ParametersModel base, each carrying one value: a
 * card id, an order id or a card type.
 */
namespace Postcard.Mobile.Client.Core.ViewModels.Postcard
{
    public class ParametersModel
    {
        public ParametersModel() { }
    }

    public class PostcardCardEditViewModel : ParametersModel
    {
        public int CardId { get; set; }
    }

    public class PostcardCardResendViewModel : ParametersModel
    {
        public int OrderId { get; set; }
    }

    public class PostcardCardTypeViewModel : ParametersModel
    {
        public PostcardCardType Type { get; set; }
    }
}
