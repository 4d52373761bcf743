/*
 * Static factories build fixed lists of view models for the splash steps and for the settings
 * screen in its logged-in and logged-out forms. Each property builds fresh instances on every
 * access, so callers never share item objects through this class. The order of entries in each
 * list is the order in which they are returned.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reactive;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Postcard.Mobile.Client.Core.ViewModels.Card;
using Postcard.Mobile.Client.Core.ViewModels.Permission;
using Postcard.Mobile.Client.Core.ViewModels.Login;
using Postcard.Mobile.Client.Core.ViewModels.Photo;
using Postcard.Mobile.Client.Core.ViewModels.Settings.Item.Children;
using Postcard.Mobile.Client.Core.Mapping;
using Postcard.Mobile.Client.Core.ViewModels.SplashInfos;
using Postcard.Mobile.Client.Core.ViewModels.Settings.Item;
using Postcard.Mobile.Client.Core.ViewModels.Settings.Element;
using Postcard.Mobile.Client.Core.ViewModels.Loader;
using Postcard.Mobile.Client.Core.ViewModels.History;
using Postcard.Mobile.Client.Core.ViewModels.Language;
using Postcard.Mobile.Client.Core.ViewModels.MyAccount;
using Postcard.Mobile.Client.Core.ViewModels.PasswordRecovery;
using Postcard.Mobile.Client.Core.ViewModels.Wizard;
using Postcard.Mobile.Client.Core.ViewModels.Wizard.Children;
using Postcard.Mobile.Client.Core.ViewModels.DebugInfo;
#nullable enable
namespace Postcard.Mobile.Client.Core.ViewModels.Generated
{
    public static class GeneratedViewModels
    {
        /// <summary>
        /// This is an iterator, so nothing is built until it is enumerated, and each enumeration
        /// yields four new items. Step is one-based while the resource suffixes are zero-based. For
        /// example, i = 2 gives splash_icon_2, splash_text_line_one_2 and Step 3.
        /// </summary>
        public static IEnumerable<SplashInfosItemViewModel> SplashInfosItemViewModels
        {
            get
            {
                for (int i = 0; i < 4; i++)
                {
                    yield return new SplashInfosItemViewModel
                    {
                        Image = $"splash_icon_{i}",
                        TextLineOneId = $"splash_text_line_one_{i}",
                        Step = i + 1
                    };
                }
            }
        }

        /// <summary>
        /// This is expression-bodied, so each read creates a new list of eight new item instances.
        /// </summary>
        public static IEnumerable<SettingsItemViewModel> SettingsItemViewModelsLoggedIn =>
            new List<SettingsItemViewModel>()
            {
                new SettingsItemMyAccountViewModel(),
                new SettingsItemCguViewModel(),
                new SettingsItemFaqViewModel(),
                new SettingsItemAppVersionViewModel(),
                new SettingsItemTutorialViewModel(),
                new SettingsItemHelpDeskViewModel(),
                new SettingsItemDeleteMyAccountViewModel(),
                new SettingsItemDisconnectViewModel()
            };
        /// <summary>
        /// This list has five entries: the shared items, plus a log-in entry in place of the
        /// account, help-desk, delete-account and disconnect entries.
        /// </summary>
        public static IEnumerable<SettingsItemViewModel> SettingsItemViewModelsLoggedOut =>
            new List<SettingsItemViewModel>()
            {
                new SettingsItemLogInViewModel(),
                new SettingsItemCguViewModel(),
                new SettingsItemFaqViewModel(),
                new SettingsItemAppVersionViewModel(),
                new SettingsItemTutorialViewModel()
            };
    }
}
