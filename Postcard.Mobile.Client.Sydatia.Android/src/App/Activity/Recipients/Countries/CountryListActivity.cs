/*
 * Shows the list of countries and returns the chosen one to the caller as a JSON string under the
 * "country" extra of the result intent. OnCreate registers the activity as the controller's
 * delegate, builds the view, then binds. On each activation and each replacement of the Countries
 * collection, a fresh adapter is installed. GetData and PrefillData let a picker read the result
 * and pre-seed the starting intent with the same extra.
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
using AndroidX.RecyclerView.Widget;
using DynamicData;
using DynamicData.Binding;
using Newtonsoft.Json;
using Postcard.Mobile.Client.Sydatia.Android.App.Components.Activity;
using Postcard.Mobile.Client.Sydatia.Core.CrossControllers.Postcard;
using Postcard.Mobile.Client.Sydatia.Core.Delegate.Recipients;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Country;
using ReactiveUI;
using System;
using System.Reactive.Disposables.Fluent;
using System.Reactive.Linq;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Recipients.Countries;

[Activity(Theme = "@style/MobilePostcard.Theme.Light.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustPan)]
public class CountryListActivity : ToolbarActivity<CountryViewModel, Core.LocalizedModel.Country.CountryLocalizedModel, PostcardCountryListCrossController>, ICountryCrossControllerDelegate
{
    private const string KeyCountry = "country";
    private RecyclerView RecyclerView { get; set; }

    /// <summary>
    /// Serializes the chosen country, sets it as the result with Result.Ok and closes the activity.
    /// </summary>
    public void CountryClick(CountryItemViewModel country)
    {
        var intent = new Intent();
        var serialized = JsonConvert.SerializeObject(country);
        intent.PutExtra(KeyCountry, serialized);
        SetResult(Result.Ok, intent);
        Finish();
    }

    /// <summary>
    /// Delegate callback left empty; the list is refreshed by the Countries subscription.
    /// </summary>
    public void OnCountriesFetched() { }

    protected override void OnCreate(Bundle savedInstanceState)
    {
        base.OnCreate(savedInstanceState);
        this.Controller.Delegate = this;
        ConfigureView();
        // Runs after ConfigureView because RefreshRecyclerView uses the RecyclerView found there.
        ConfigureBindings();
    }

    private void RefreshRecyclerView()
    {
        // Replaces the adapter rather than notifying it, so the new adapter tracks the Countries
        // collection current at this call.
        RecyclerView.SetAdapter(new CountryAdapter(ViewModel.Countries.ToObservableChangeSet()));
    }

    private void ConfigureView()
    {
        SetContentView(Resource.Layout.activity_list_country);
        RecyclerView = FindViewById<RecyclerView>(Resource.Id.country_list);
        SupportActionBar.Title = LocalizeModel.Title;
        var layout = new LinearLayoutManager(this)
        {
            Orientation = LinearLayoutManager.Vertical
        };
        RecyclerView.HasFixedSize = false;
        RecyclerView.SetLayoutManager(layout);
    }

    private void ConfigureBindings()
    {
        this.WhenActivated(cleanup =>
        {
            this
            .WhenAnyValue(view => view.ViewModel.Countries)
            .ObserveOn(RxApp.MainThreadScheduler)
            .Subscribe(data =>
            {
                RefreshRecyclerView();
            })
            .DisposeWith(cleanup);
        });
    }

    public static CountryItemViewModel GetData(Intent intent)
    {
        var serialized = intent.GetStringExtra(KeyCountry);
        // Returns null when the intent has no "country" extra.
        if (serialized == null)
            return null;
        return JsonConvert.DeserializeObject(serialized, typeof(CountryItemViewModel)) as CountryItemViewModel;
    }

    public static Intent PrefillData(Intent intent, CountryItemViewModel prefilledData)
    {
        // A null country leaves the intent untouched and still returns it.
        if (prefilledData == null)
            return intent;
        var serialized = JsonConvert.SerializeObject(prefilledData);
        intent.PutExtra(KeyCountry, serialized);
        return intent;
    }
}
