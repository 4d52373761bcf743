/*
 * Connects the text-picker screen to the shared picker flow by building its launching intent,
 * storing the prefilled message in it, and turning an OK result back into a ColoredMessage.
 */
using Android.Content;
using Postcard.Mobile.Client.Sydatia.Android.App.Picker;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Postcard.Text.Picker;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Postcard
{
	public class PhotoEditorTextPicker : BasePicker<ColoredMessage>
	{
		public PhotoEditorTextPicker(IComponentWrapper componentWrapper) : base(componentWrapper)
		{
		}

		public override Intent ProvideIntent()
		{
			return new Intent(ComponentWrapper.Context, typeof(PhotoEditorTextPickerActivity));
		}

		public override void AddPrefilledData(ColoredMessage prefilledData, Intent intent)
		{
			PhotoEditorTextPickerActivity.PrefillData(intent, prefilledData);
		}

		public override int ProvideRequestCode()
		{
			return 241;
		}

		public override void OnCanceled(Intent? data)
		{
			OnCanceled();
		}

		/// <summary>
		/// GetData reads the picked message from the result intent, and the message is raised
		/// through OnPicked; a cancel raises OnCanceled with no data.
		/// </summary>
		public override void OnOk(Intent? data)
		{
			OnPicked(new PickerEventArgs<ColoredMessage>
			{
				Data = PhotoEditorTextPickerActivity.GetData(data)
			});
		}
	}
}
