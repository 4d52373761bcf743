/*
 * Groups the strings for the card customization screen: text, filter, overlay and sticker section
 * titles, loading messages, and general dialog buttons. Each property is expression-bodied, so it
 * reads its L member on every access rather than caching it.
 */
using Quaritro.Xamarin.Localize.Extensions.CrossPlatform.Interfaces;

namespace Postcard.Mobile.Client.Core.LocalizedModel.Customization
{
    public class CustomizationLocalizedModel
    {
        /// <summary>
        /// Shares its key with AddTextLocalizedModel.AddText, so both screens show the same label.
        /// </summary>
        public string AddText => L.customization_text;
        public string ChangeText => L.customization_change_text;
        public string FilterTitle => L.customization_filter;
        public string OverlayTitle => L.customization_overlay;
        public string OverlaysLoadingMessage => L.customization_overlays_loading_message;
        public string StickersTitle => L.customization_stickers;
        public string StickersLoadingMessage => L.customization_stickers_loading_message;
        /// <summary>
        /// The general button labels below read shared mp_general keys that other models also use.
        /// </summary>
        public string Close => L.mp_general_close;
        public string Ok => L.mp_general_ok;
        public string Delete => L.mp_general_delete;
        public string Cancel => L.mp_general_cancel;
    }
}
