/*
 * Shows a searchable list of cities and returns the chosen one to the caller as a JSON string in
 * the result intent. OnCreate registers the activity as the controller's delegate, builds the
 * views, then sets up bindings that run on each activation. CityClick ends the activity with
 * Result.Ok, and GetData and PrefillData let a picker read and write the same extra.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using DynamicData.Binding;
using Newtonsoft.Json;
using Postcard.Mobile.Client.Sydatia.Android.App.Components.Activity;
using Postcard.Mobile.Client.Sydatia.Core.CrossControllers.Postcard;
using Postcard.Mobile.Client.Sydatia.Core.Delegate.Recipients;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.City;
using ReactiveUI;
using System;
using System.Reactive.Disposables.Fluent;
using System.Reactive.Linq;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Recipients.Cities;

[Activity(Theme = "@style/MobilePostcard.Theme.Light.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustPan)]
public class CityListActivity : ToolbarActivity<CityViewModel, Core.LocalizedModel.City.CityLocalizedModel, PostcardCityListCrossController>, ICityCrossControllerDelegate
{
    /// <summary>
    /// Shared by CityClick, GetData and PrefillData, so the prefill extra and the result extra use
    /// one name.
    /// </summary>
    private const string KeyCity = "city";
    public void CityClick(CityItemViewModel city)
    {
        var intent = new Intent();
        var serialized = JsonConvert.SerializeObject(city);
        intent.PutExtra(KeyCity, serialized);
        SetResult(Result.Ok, intent);
        Finish();
    }

    protected override void OnCreate(Bundle savedInstanceState)
    {
        base.OnCreate(savedInstanceState);
        // Registers this activity as the ICityCrossControllerDelegate whose CityClick receives the
        // chosen city.
        this.Controller.Delegate = this;
        ConfigureView();
        // ConfigureView must run first, because the bindings use RecyclerView and Search, which it
        // looks up.
        ConfigureBindings();
    }

    private RecyclerView RecyclerView { get; set; }
    private EditText Search { get; set; }

    private void ConfigureView()
    {
        SetContentView(Resource.Layout.activity_list_city);
        RecyclerView = FindViewById<RecyclerView>(Resource.Id.city_list);
        Search = FindViewById<EditText>(Resource.Id.city_search);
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
            // One adapter is made per activation, fed by the change set of the Cities collection
            // present at that moment.
            CityAdapter adapter = new CityAdapter(ViewModel.Cities.ToObservableChangeSet());
            RecyclerView.SetAdapter(adapter);
            // Two-way binding between the search field's text and SearchText.
            this.Bind(ViewModel, viewModel => viewModel.SearchText, activity => activity.Search.Text)
                .DisposeWith(cleanup);
            // WhenAnyValue also fires with the current value on activation, so the adapter is told
            // to redraw at least once.
            this.WhenAnyValue(view => view.ViewModel.Cities)
                .ObserveOn(RxApp.MainThreadScheduler)
                .Subscribe(data =>
                {
                    adapter.NotifyDataSetChanged();
                })
                .DisposeWith(cleanup);
        });
    }

    public static CityItemViewModel GetData(Intent intent)
    {
        var serialized = intent.GetStringExtra(KeyCity);
        // Returns null when the intent has no "city" extra.
        if (serialized == null)
            return null;
        return JsonConvert.DeserializeObject(serialized, typeof(CityItemViewModel)) as CityItemViewModel;
    }

    public static Intent PrefillData(Intent intent, CityItemViewModel prefilledData)
    {
        if (prefilledData == null)
            return intent;
        var serialized = JsonConvert.SerializeObject(prefilledData);
        intent.PutExtra(KeyCity, serialized);
        return intent;
    }
}
