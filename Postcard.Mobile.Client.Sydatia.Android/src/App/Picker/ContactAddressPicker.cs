/*
 * Opens the app's CreateContactAddress activity to create or edit a contact address. Prefilled
 * view-model data is written into the intent by that activity's PrefillData. On Ok, its GetData
 * reads the resulting view model back from the result intent. Request code 242 identifies this
 * picker's results.
 */
using Android.Content;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Contacts;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Contact;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Picker
{
    public class ContactAddressPicker : BasePicker<CreateOrEditContactViewModel>
    {
        public ContactAddressPicker(IComponentWrapper componentWrapper)
            : base(componentWrapper)
        {
        }

        public override Intent ProvideIntent()
        {
            return new Intent(ComponentWrapper.Context, typeof(CreateContactAddress));
        }

        public override int ProvideRequestCode()
        {
            return 242;
        }

        public override void OnCanceled(Intent? data)
        {
            OnCanceled();
        }

        public override void OnOk(Intent? data)
        {
            OnPicked(
                new PickerEventArgs<CreateOrEditContactViewModel>
                {
                    Data = CreateContactAddress.GetData(data)
                });
        }

        public override void AddPrefilledData(CreateOrEditContactViewModel prefilledData, Intent intent)
        {
            CreateContactAddress.PrefillData(
                intent,
                prefilledData);
        }
    }
}
