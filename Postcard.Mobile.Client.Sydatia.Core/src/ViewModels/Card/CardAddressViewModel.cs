/*
 * Serializable view model carrying a card's recipient as its only data member.
 */
using System.Runtime.Serialization;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Card
{
    [DataContract]
    public class CardAddressViewModel : BaseRxViewModel
	{
		[DataMember]
		public Recipients.RecipientItemViewModel Recipient
		{
			get;
			set;
		}
	}
}
