using BaseBottomSheetDialogFragment = Quaritro.Xamarin.Android.StickyHeaders.BottomSheetDialogFragment;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Dialogs;

public interface IMenuBottomSheetDialogFragmentDelegate
{
    void OnMenuBottomSheetDialogItemClick(int id);
}
