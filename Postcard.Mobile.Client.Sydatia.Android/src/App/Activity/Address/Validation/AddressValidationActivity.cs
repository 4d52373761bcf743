/*
 * Lists the suggested addresses from the view model's validation result and returns the one the
 * person taps to the calling activity. OnCreate flattens all sections into one list for the
 * adapter, then hooks up the controller and asks it to scan the fields for errors; alert-level
 * issues reported back appear as a dialog. Each row's button calls UseAddress, which serializes
 * the chosen item and closes the screen.
 */
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Newtonsoft.Json;
using Postcard.Mobile.Client.Sydatia.Android.App.Components.Activity;
using Postcard.Mobile.Client.Sydatia.Android.Helpers.Dialog;
using Postcard.Mobile.Client.Sydatia.Core.CrossControllers.AddressValidation;
using Postcard.Mobile.Client.Sydatia.Core.Delegate;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Alert;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.AddressValidation;
using Quaritro.Sydatia.AddressValidation.Api.Client.BindingModel.Response;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Address.Validation;

/// <summary>
/// Shows the address as typed and the server's suggestions; the one the person uses goes back to
/// the caller as the "result" extra.
/// </summary>
[global::Android.App.Activity(Theme = "@style/MobilePostcard.Theme.Light.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
public class AddressValidationActivity : ToolbarActivity<AddressValidationViewModel, AddressValidationCrossController>, IAddressValidationCrossControllerDelegate
{
    private RecyclerView? _list;

    protected override void OnCreate(Bundle? savedInstanceState)
    {
        base.OnCreate(savedInstanceState);
        SetContentView(Resource.Layout.activity_address_validation);
        SupportActionBar!.Title = L.address_validation_title;
        _list = FindViewById<RecyclerView>(Resource.Id.address_validation_list)!;
        // SelectMany drops the section grouping and keeps items in section order. For example,
        // sections of 2 and 3 items give a five-row list, with the first section's rows first.
        _list.SetAdapter(new SuggestedAddressAdapter(this, ViewModel.AddressValidationResult.Sections.SelectMany(section => section.Items).ToList()));
        Controller.Delegate = this;
        // The delegate is set just before this call so that any issues the scan reports reach this
        // activity's callbacks.
        Controller.ScanFieldsError();
    }

    public void UseAddress(AddressValidationResultItemViewModel item)
    {
        var data = new Intent();
        // The item travels as a JSON string, not as a parcelable, so the caller has to deserialize
        // the extra back into the item type with Json.NET.
        data.PutExtra("result", JsonConvert.SerializeObject(item));
        SetResult(Result.Ok, data);
        Finish();
    }

    public void OnComponentRefIssue(ErrorItemComponentRef componentRef, ErrorItemErrorSeverity severity)
    {
    }

    /// <summary>
    /// Shows the given title and message in a dialog with a single OK action.
    /// </summary>
    public void OnComponentRefAlertIssue(string title, string message, ErrorItemComponentRef componentRef, ErrorItemErrorSeverity severity)
        => AlertPostCardDialogFragmentHelper.CreateAndDisplayDialog(SupportFragmentManager, new AlertViewModel { Title = title, Message = message, AlertActionOneType = AlertActionType.Ok });

    public void OnComponentsScanned(Dictionary<string, string> components)
    {
    }

    private class SuggestedAddressAdapter(AddressValidationActivity activity, List<AddressValidationResultItemViewModel> items)
        : RecyclerView.Adapter, ISuggestedAddressAdapter<AddressValidationActivity>
    {
        public override int ItemCount => items.Count;

        public AddressValidationActivity GetActivity() => activity;

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
            => new SuggestionViewHolder(LayoutInflater.From(parent.Context)!.Inflate(Resource.Layout.cell_address_validation, parent, false)!);

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var suggestion = (SuggestionViewHolder)holder;
            var item = items[position];
            suggestion.Address.Text = item.FormattedAddress;
            suggestion.Use.Text = item.UseButtontTitle;
            // The lambda captures the item bound at this position and passes it to UseAddress.
            suggestion.Use.Click += (_, _) => GetActivity().UseAddress(item);
        }
    }

    private class SuggestionViewHolder(View view) : RecyclerView.ViewHolder(view)
    {
        public TextView Address { get; } = view.FindViewById<TextView>(Resource.Id.address_validation_address)!;

        public Button Use { get; } = view.FindViewById<Button>(Resource.Id.address_validation_use)!;
    }
}
