/*
 * Photo and multi-photo click callbacks, each given the CardChoiceViewModel and the chosen
 * PostcardCardType.
 */
using System;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Card;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard;

namespace Postcard.Mobile.Client.Sydatia.Core.Delegate
{
    public interface ICardChoiceViewModelDelegate
    {
        void OnPhotoClick(CardChoiceViewModel viewModel, PostcardCardType step);
        void OnMultiPhotoClick(CardChoiceViewModel viewModel, PostcardCardType step);
    }
}
