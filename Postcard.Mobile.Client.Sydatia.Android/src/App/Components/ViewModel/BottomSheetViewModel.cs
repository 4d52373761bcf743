/*
 * Gives the bottom sheet its own view model type, with no state beyond BaseRxViewModel.
 */
using Postcard.Mobile.Client.Sydatia.Core.ViewModels;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Components.ViewModel
{
    public class BottomSheetViewModel : BaseRxViewModel
    {
        public BottomSheetViewModel()
        {
        }
    }
}
