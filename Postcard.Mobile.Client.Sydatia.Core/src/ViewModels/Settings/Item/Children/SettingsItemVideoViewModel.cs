/*
 * Settings row whose title comes from L.settings_video and whose type is Video.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Settings.Item.Children
{
	public class SettingsItemVideoViewModel : SettingsItemViewModel
	{
		public override string Title => L.settings_video;

		public override SettingsItemType Type => SettingsItemType.Video;
	}
}
