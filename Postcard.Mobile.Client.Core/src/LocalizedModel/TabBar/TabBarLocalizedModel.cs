/*
 * Provides the five tab bar captions (cards, videos, credits, history and menu), each read from L
 * on every access.
 */
namespace Postcard.Mobile.Client.Core.LocalizedModel.TabBar
{
    public class TabBarLocalizedModel
    {
        public string Cards => L.tab_bar_cards;

        public string Videos => L.tab_bar_videos;

        public string Credits => L.tab_bar_credits;

        public string History => L.tab_bar_history;
        public string Menu => L.tab_bar_menu;
    }
}
