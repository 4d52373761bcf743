/*
 * Supplies fixed, hand-built collections of view models: the four onboarding splash steps, and the
 * settings entries shown when the user is logged in or logged out. Each property builds new
 * instances on every read, so callers never share item objects between reads.
 */
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.SplashInfos;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Settings.Item;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Settings.Item.Children;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Generated
{
	public static class GeneratedViewModels
    {
	    /// <summary>
	    /// This is a lazy iterator, so a new set of items is built each time it is enumerated.
	    /// </summary>
	    public static IEnumerable<SplashInfosItemViewModel> SplashInfosItemViewModels
        {
            get
            {
                // The loop runs for i from 0 to 3. Resource names use the zero-based index and
                // Step is one-based: i = 0 gives "splash_icon_0" with Step 1, and i = 3 gives
                // "splash_icon_3" with Step 4.
                for (var i = 0; i < 4; i++)
                {
                    yield return new SplashInfosItemViewModel
                    {
                        Image = "splash_icon_" + i,
                        TextLineOneId = "splash_text_line_one_" + i,
                        Step = i+1
                    };
                }
            }
        }

        public static IEnumerable<SettingsItemViewModel> SettingsItemViewModelsLoggedIn
        {
            get
            {
                // Ten entries, enumerated in the order listed. Terms, FAQ, tutorial and app
                // version entries also appear in the logged-out list, but as separate instances.
                var result = new List<SettingsItemViewModel>
                {
                    new SettingsItemMyAccountViewModel(),
                    new SettingsItemContactsViewModel(),
                    new SettingsItemVideoViewModel (),
					new SettingsItemCguViewModel (),
                    new SettingsItemFaqViewModel(),
                    new SettingsItemTutorialViewModel(),
                    new SettingsItemHelpDeskViewModel(),
                    new SettingsItemDeleteMyAccountViewModel(),
                    new SettingsItemDisconnectViewModel(),
                    new SettingsItemAppVersionViewModel()
                };
                return result;
            }
        }

        public static IEnumerable<SettingsItemViewModel> SettingsItemViewModelsLoggedOut
        {
            get
            {
                // Five entries, starting with log-in in place of the account, contact, video, help
                // desk, delete and disconnect entries.
                var result = new List<SettingsItemViewModel>
                {
                    new SettingsItemLogInViewModel(),
                    new SettingsItemCguViewModel (),
                    new SettingsItemFaqViewModel(),
                    new SettingsItemTutorialViewModel(),
                    new SettingsItemAppVersionViewModel(),
                };
                return result;
            }
        }
    }
}
