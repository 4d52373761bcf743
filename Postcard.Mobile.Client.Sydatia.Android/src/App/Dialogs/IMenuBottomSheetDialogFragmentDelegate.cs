
/*
 * Receives the int id of the bottom-sheet menu item that was clicked.
 */
namespace Postcard.Mobile.Client.Sydatia.Android.App.Dialogs;

public interface IMenuBottomSheetDialogFragmentDelegate
{
    void OnMenuBottomSheetDialogItemClick(int id);
}
