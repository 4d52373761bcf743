/*
 * Hooks the city list into the generic picker flow. It names CityListActivity as the activity to
 * start and gives a request code for it. It then turns the returned intent into a PickerEventArgs
 * holding the chosen city, or into a cancel.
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
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Recipients.Cities;
using Postcard.Mobile.Client.Sydatia.Android.App.Picker;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.City;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Recipients.Cities;

public class CityPicker : BasePicker<CityItemViewModel>
{
    public CityPicker(IComponentWrapper componentWrapper) : base(componentWrapper) { }

    public override Intent ProvideIntent()
    {
        return new Intent(ComponentWrapper.Context, typeof(CityListActivity));
    }

    public override int ProvideRequestCode()
    {
        // Kept distinct from the country picker's 247.
        return 245;
    }

    public override void OnCanceled(Intent data)
    {
        OnCanceled();
    }

    public override void OnOk(Intent data)
    {
        // Data is null when the result intent lacks the city extra.
        OnPicked(new PickerEventArgs<CityItemViewModel>()
        {
            Data = CityListActivity.GetData(data)
        });
    }

    public override void AddPrefilledData(CityItemViewModel prefilledData, Intent intent)
    {
        CityListActivity.PrefillData(intent, prefilledData);
    }
}
