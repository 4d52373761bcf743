/*
 * Base view model for rows of the settings list, localized through SettingsLocalizedModel.
 * Subclasses supply Title and Type and may also supply Description.
 */
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Settings;
using ReactiveUI;
using System.Reactive;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Settings.Item
{
    public class SettingsItemViewModel : BaseRxViewModelLocalized<SettingsLocalizedModel>
	{
        public enum SettingsItemType
        {
            MyAccount,
            Contact,
            Video,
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
        }

		#region Constructor

		protected SettingsItemViewModel()
		{
			// The command takes an int, and its own body does nothing when executed.
			Click = ReactiveCommand.Create<int>((item) => { });
		}

		#endregion Constructor

		public virtual string Title { get; }

		public ReactiveCommand<int, Unit> Click { get; }

		/// <summary>
		/// Without an override this returns MyAccount, the enum's first and default value.
		/// </summary>
		public virtual SettingsItemType Type { get; }

        public virtual string Description => null;
	}
}
