/*
 * Serializable holder for the recipient whose address is shown on a card.
 */
using System.Runtime.Serialization;
using Postcard.Mobile.Client.Core.ViewModels.Recipients;

namespace Postcard.Mobile.Client.Core.ViewModels.Card
{
    [DataContract]
    public class CardAddressViewModel : BaseRxViewModel
    {
        [DataMember]
        public RecipientItemViewModel Recipient { get; set; }
    }
}
