/*
 * Opens ReturnAddressActivity through the BasePicker flow and turns its result into a picked
 * return address. A prefilled address is written into the launch intent with PrefillData. On an OK
 * result, GetData reads the address back from the result intent. A cancel raises the base
 * OnCanceled.
 */
using Android.Content;
using Postcard.Mobile.Client.Sydatia.Android.App.Picker;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.ReturnAddress;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.ReturnAddress
{
    public class ReturnAddressPicker : BasePicker<ReturnAddressViewModel>
    {
        public ReturnAddressPicker(IComponentWrapper componentWrapper) : base(componentWrapper)
        {
        }

        public override Intent ProvideIntent()
        {
            return new Intent(ComponentWrapper.Context, typeof(ReturnAddressActivity));
        }

        public override int ProvideRequestCode()
        {
            return 241;
        }

        public override void OnCanceled(Intent data)
        {
            OnCanceled();
        }

        /// <summary>
        /// GetData gives null when the result intent has no return address extra, so Data can be
        /// null here.
        /// </summary>
        public override void OnOk(Intent data)
        {
            OnPicked(new PickerEventArgs<ReturnAddressViewModel>
                    { Data = ReturnAddressActivity.GetData(data) });
        }

        /// <summary>
        /// PrefillData adds the extra to this intent itself, which is why its return value can be
        /// ignored.
        /// </summary>
        public override void AddPrefilledData(ReturnAddressViewModel prefilledData, Intent intent)
        {
            ReturnAddressActivity.PrefillData(intent, prefilledData);
        }
    }
}
