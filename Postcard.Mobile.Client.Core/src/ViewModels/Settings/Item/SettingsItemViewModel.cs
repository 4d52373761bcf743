/*
 * Base for the settings rows: subclasses pick Title, Type and optionally Description, and the base
 * builds the Click command.
 */
using System;
using System.Reactive;
using Postcard.Mobile.Client.Core.LocalizedModel.Settings;
using ReactiveUI;

namespace Postcard.Mobile.Client.Core.ViewModels.Settings.Item
{
    public class SettingsItemViewModel : BaseRxViewModelLocalized<SettingsLocalizedModel>
    {
        public enum SettingsItemType
        {
            MyAccount,
            LogIn,
            Cgu,
            Faq,
            Notification,
            AppVersion,
            HelpDesk,
            Debug,
            Disconnect,
            Tutorial,
            DeleteMyAccount
        };

        /// <summary>
        /// Protected, so only subclasses construct it; Click is assigned here and is never null.
        /// </summary>
        protected SettingsItemViewModel()
        {
            Click = ReactiveCommand.Create<int>(item =>
            {
            });
        }

        /// <summary>
        /// Has no setter, so it stays null unless overridden.
        /// </summary>
        public virtual  string Title { get; }
        /// <summary>
        /// Without an override this returns MyAccount, the enum's first member and default value.
        /// </summary>
        public virtual SettingsItemType Type { get; }
        public virtual  string Description => null;
        public ReactiveCommand<int, Unit> Click { get; }
    }
}
