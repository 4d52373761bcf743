/*
 * Connects the country list to the generic picker flow. It supplies the intent that opens
 * CountryListActivity and a request code, and converts the returned intent into a PickerEventArgs
 * carrying the chosen country, or into a cancel.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using Newtonsoft.Json;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Recipients.Countries;
using Postcard.Mobile.Client.Sydatia.Android.App.Picker;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Country;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Recipients.Countries;

public class CountryPicker : BasePicker<CountryItemViewModel>
{
    public CountryPicker(IComponentWrapper componentWrapper) : base(componentWrapper) { }

    public override Intent ProvideIntent()
    {
        return new Intent(ComponentWrapper.Context, typeof(CountryListActivity));
    }

    public override int ProvideRequestCode()
    {
        // Differs from the city picker's 245.
        return 247;
    }

    public override void OnCanceled(Intent data)
    {
        // The cancel result's intent is ignored.
        OnCanceled();
    }

    public override void OnOk(Intent data)
    {
        OnPicked(new PickerEventArgs<CountryItemViewModel>()
        {
            Data = CountryListActivity.GetData(data)
        });
    }

    public override void AddPrefilledData(CountryItemViewModel prefilledData, Intent intent)
    {
        // PrefillData changes the given intent itself, so its return value is not needed; a null
        // country adds nothing.
        CountryListActivity.PrefillData(intent, prefilledData);
    }
}
