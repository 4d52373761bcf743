/*
 * Groups history cards under one section title for the list.
 */
using System.Collections.Generic;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.History;

public class CardItemSectionViewModel : BaseRxViewModel
{
	public string Title { get; set; }

	public List<CardItemViewModel> Cards;
}
