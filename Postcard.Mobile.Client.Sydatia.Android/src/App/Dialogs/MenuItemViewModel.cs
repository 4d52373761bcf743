/*
 * Plain data for one menu row: Id is reported on a tap, and Label is the text shown.
 */
namespace Postcard.Mobile.Client.Sydatia.Android.App.Dialogs;

public class MenuItemViewModel
{
    public int Id { get; set; }
    public string Label { get; set; }
}
