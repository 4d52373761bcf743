/*
 * Supplies the cancel, save, heading and placeholder strings for the add-text editor, each read
 * from L whenever bound.
 */
namespace Postcard.Mobile.Client.Core.LocalizedModel.Customization
{
    public class AddTextLocalizedModel
    {
        public string Cancel => L.mp_general_cancel;
        public string Save => L.mp_general_save;
        public string AddText => L.customization_text;
        public string EnterTextPlaceholder => L.customization_text_enter_text_placeholder;
    }
}
