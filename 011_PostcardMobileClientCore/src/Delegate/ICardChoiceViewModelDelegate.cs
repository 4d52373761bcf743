using System;
using Postcard.Mobile.Client.Core.ViewModels.Card;
using Postcard.Mobile.Client.Core.ViewModels.Postcard;

namespace Postcard.Mobile.Client.Core.Delegate
{
    public interface ICardChoiceViewModelDelegate
    {
        void OnPhotoClick(CardChoiceViewModel viewModel, PostcardCardType step);
        void OnMultiPhotoClick(CardChoiceViewModel viewModel, PostcardCardType step);
    }
}
