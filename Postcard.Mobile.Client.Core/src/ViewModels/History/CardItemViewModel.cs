/*
 * A card entry for the history lists. Data-contract members carry the stored card, photo, video
 * and addresses. Ignored members derive display text from those through the localized model.
 * Selected is both serialized and reactive, so a selection change raises a notification that
 * ReadyToSendViewModel watches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Runtime.Serialization;
using Postcard.Mobile.Client.Core.LocalizedModel.History;
using Postcard.Mobile.Client.Core.ViewModels.Card;
using Postcard.Mobile.Client.Core.ViewModels.Photo;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace Postcard.Mobile.Client.Core.ViewModels.History
{
    [DataContract]
    public class CardItemViewModel : BaseRxViewModelLocalized<HistoryLocalizedModel>
    {
        [DataMember] public int Id { get; set; }
        [DataMember] public int? OrderId { get; set; }
        [DataMember] public long? UploadedDate { get; set; }
        [DataMember] public long? OrderedDate { get; set; }
        [DataMember] public long CreationDate { get; set; }
        [DataMember] public string Message { get; set; }
        [DataMember] public ICollection<CardAddressViewModel> CardAddresses { get; set; }
        [DataMember] public PhotoViewModel Photo { get; set; }

        [DataMember] public VideoViewModel Video { get; set; }

        [IgnoreDataMember]
        public string RecipientName
        {
            get
            {
                // CardAddresses must be set before this is read. With zero addresses it returns
                // the no-recipient text, and with one it returns that recipient's first and last
                // name. With more, it returns the count in the Recipients format; for example,
                // three addresses fill {0} with 3.
                var recipientCount = CardAddresses.Count;
                if (recipientCount == 0)
                {
                    return LocalizedModel.NoRecipient;
                }
                if (recipientCount == 1)
                {
                    var adr = CardAddresses.First();
                    return $"{adr.Recipient.FirstName} {adr.Recipient.LastName}";
                }

                return string.Format(LocalizedModel.Recipients, recipientCount);
            }
        }

        [IgnoreDataMember]
        public string CreateDateString =>
            string.Format(LocalizedModel.CreatedOn, new DateTime(CreationDate));

        [IgnoreDataMember]
        public string OrderedDateString => string.Format(LocalizedModel.OrderedOn, new DateTime(OrderedDate ?? CreationDate));

        [Reactive]
        [DataMember]
        public bool Selected { get; set; }
        
        
        /// <summary>
        /// The command serves as a click signal: ReadyToSendViewModel listens to its results and
        /// toggles Selected.
        /// </summary>
        [IgnoreDataMember] public ReactiveCommand<int, Unit> Click = ReactiveCommand.Create<int>(item =>
        {

        });
    }
}
