/*
 * A titled group of history cards; the Cards field is null until assigned.
 */
using System.Collections.Generic;

namespace Postcard.Mobile.Client.Core.ViewModels.History
{
    public class CardItemSectionViewModel : BaseRxViewModel
    {
        public string Title { get; set; }
        public List<CardItemViewModel> Cards;
    }
}
