/*
 * Shows a form for entering or editing a contact's postal address and birthday, backed by a view
 * model and a cross controller that reports back through the delegate methods here. OnCreate
 * registers the activity as the controller's delegate and takes the view model from saved state or
 * the launch intent. It then hooks picker results, finds the views, sets up the ReactiveUI
 * bindings and starts fetching the recipient. The confirm menu item asks the controller to save,
 * and the controller answers by asking for address validation, reporting an unrecognized address,
 * cancelling, or reporting a finished insert or update. The view model moves between screens as
 * JSON, both in intent extras and in the saved instance state.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reactive.Disposables;
using System.Reactive.Disposables.Fluent;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using Google.Android.Material.BottomSheet;
using Google.Android.Material.TextField;
using Newtonsoft.Json;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Address.Validation;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Recipients.Cities;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Recipients.Countries;
using Postcard.Mobile.Client.Sydatia.Android.App.Components.Activity;
using Postcard.Mobile.Client.Sydatia.Android.App.Components.Fragment.Dialog;
using Postcard.Mobile.Client.Sydatia.Android.App.Picker;
using Postcard.Mobile.Client.Sydatia.Android.Helpers;
using Postcard.Mobile.Client.Sydatia.Android.Helpers.Dialog;
using Postcard.Mobile.Client.Sydatia.Core;
using Postcard.Mobile.Client.Sydatia.Core.CrossControllers.Contact;
using Postcard.Mobile.Client.Sydatia.Core.Delegate;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.AddressValidation;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Alert;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Contact;
using ReactiveMarbles.ObservableEvents;
using ReactiveUI;
using Quaritro.Xamarin.Localize.Abstractions;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Contacts;

[global::Android.App.Activity(Theme = "@style/MobilePostcard.Theme.Light.NoActionBar",
    WindowSoftInputMode = SoftInput.StateVisible | SoftInput.AdjustResize, ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait)]
public class CreateContactAddress : ToolbarActivity<CreateOrEditContactViewModel, CreateContactCrossController>, ICreateContactCrossControllerDelegate, IAlertPostcardDialogFragmentDelegate
{
    /// <summary>
    /// Extra key shared by PrefillData, GetData and ClosePicker, so the same key carries the view
    /// model into this screen and back out as its result.
    /// </summary>
    private const string KeyContactAddress = "contactAddress";
    /// <summary>
    /// Request code for the address validation activity. OnActivityResult checks it only after both
    /// pickers have declined the result.
    /// </summary>
    private const int addressValidationActivityResult = 1;

    private CityPicker? _cityPicker;
    /// <summary>
    /// Created lazily and then kept, so the instance that gets the Picked handler in OnCreate is
    /// also the one OnActivityResult asks about.
    /// </summary>
    protected CityPicker CityPicker => _cityPicker ??= new CityPicker((global::Postcard.Mobile.Client.Sydatia.Android.App.Picker.ActivityComponentWrapper)this);

    private CountryPicker? _countryPicker;
    protected CountryPicker CountryPicker => _countryPicker ??= new CountryPicker((global::Postcard.Mobile.Client.Sydatia.Android.App.Picker.ActivityComponentWrapper)this);

    public async void ClickActionOneButton(IAlertPostcardDialogFragment sender, string? id = default)
    {
        // When id is null or matches no tag name, TryParse fails and tag keeps the enum's default
        // value.
        Enum.TryParse(id, out AlertPostcardDialogTags tag);
        if (tag == AlertPostcardDialogTags.AddressNotRecognized)
        {
            // The user chose to keep the unrecognized address, so the save runs again without
            // validation. Subscribe is needed because a ReactiveCommand's Execute observable does
            // nothing until it is subscribed.
            ViewModel.OnSaveRecipientClickSkippingAddressValidationCommand.Execute().Subscribe();
        }
    }

    public void ClickActionTwoButton(IAlertPostcardDialogFragment sender, string? id = default)
    {
        // Nothing
    }

    public void OnNewContactInserted(string contactId)
    {
        // The new id is stored before ClosePicker serializes the view model, so the caller gets a
        // contact that carries its id.
        ViewModel.Id = contactId;
        ClosePicker();
    }

    public void OnUpdateContact(string contactId)
    {
        // Returns the current view model to the caller with Result.Ok and closes the screen.
        ClosePicker();
    }

    public void OnContactSaveCancelled()
    {
        // Cancelling sends no intent, so the caller gets no contact extra back.
        SetResult(Result.Canceled);
        Finish();
    }

    public void OnNeedValidateAddress(AddressValidationResultViewModel addressValidationResult)
    {
        // The validation result is wrapped and sent as JSON under "viewmodel". The user's choice
        // comes back in OnActivityResult under addressValidationActivityResult.
        var addressValidationViewModel = new AddressValidationViewModel
        {
            AddressValidationResult = addressValidationResult
        };

        var addressString = JsonConvert.SerializeObject(addressValidationViewModel);

        Intent intent = new Intent(this, typeof(AddressValidationActivity));
        intent.PutExtra("viewmodel", addressString);
        StartActivityForResult(intent, addressValidationActivityResult);
    }

    public void OnValidationAddressNotRecognized(string error)
    {
        // The AddressNotRecognized tag given here is what ClickActionOneButton parses back from
        // the dialog id to decide whether to save without validation.
        AlertPostCardDialogFragmentHelper.CreateAndDisplayDialog(
            SupportFragmentManager,
            new AlertAddressValidationNotRecognizedViewModel(),
            AlertPostcardDialogTags.AddressNotRecognized);
    }

    public void OnMaxCharExtraFieldReached()
    {
        // Do nothing
    }

    public FluentValidation.AbstractValidator<CreateOrEditContactViewModel> GetValidator()
    {        
        // Builds a new validator on every call.
        return new global::Postcard.Mobile.Client.Sydatia.Core.Validators.CreateContactValidator();
    }

    protected override void OnCreate(Bundle? savedInstanceState)
    {
        base.OnCreate(savedInstanceState);

        // Set first so that controller callbacks, including those caused by the fetch at the end
        // of OnCreate, reach this activity.
        Controller.Delegate = this;

        // RestoreInstanceState returns the bundle whenever one exists, even if it holds no
        // "recipient" string, so the launch intent is read only on a fresh start. If the intent
        // has no extra either, the existing ViewModel is kept.
        var restoredModel = RestoreInstanceState(savedInstanceState);
        if (restoredModel == null)
        {
            var value = GetData(Intent);
            if (value != null)
            {
                ViewModel = value;
            }
        }

        // A picked city sets both city and postal code. Both text fields are written straight away
        // from the values the view model derives.
        CityPicker.Picked += (sender, args) =>
        {
            ViewModel.City = args.Data;
            _city.EditText!.Text = ViewModel.CityName;
            _postalCode.EditText!.Text = ViewModel.PostalCode;
        };

        CountryPicker.Picked += (sender, args) =>
        {
            ViewModel.Country = args.Data;
            _country.EditText!.Text = ViewModel.CountryName;
        };

        // This must run after ViewModel is settled, because ConfigureView seeds the date picker
        // from ViewModel.BirthDate and the bindings need the views it finds.
        ConfigureView();
        ConfigureBindings();

        // Runs without being awaited, so any result arrives later through the view model or the
        // delegate callbacks.
        _ = Controller.FetchRecipientAsync();
    }

    protected override void OnSaveInstanceState(Bundle outState)
    {
        base.OnSaveInstanceState(outState);

        if (outState != null)
        {
            // Stores the whole view model as JSON, which RestoreInstanceState reads back under the
            // same "recipient" key.
            outState.PutString("recipient", JsonConvert.SerializeObject(ViewModel));
        }
    }

    private Bundle? RestoreInstanceState(Bundle? savedState)
    {
        if (savedState == null)
        {
            return null;
        }

        var recipientSaved = savedState.GetString("recipient");
        if (!string.IsNullOrEmpty(recipientSaved))
        {
            var recipient = JsonConvert.DeserializeObject<CreateOrEditContactViewModel>(recipientSaved);
            ViewModel = recipient!;
        }
        return savedState;
    }

    protected override void OnActivityResult(int requestCode, Result resultCode, Intent? data)
    {
        // Each picker returns true when the result belongs to its own request, and then nothing
        // else handles it.
        if (CityPicker.OnActivityResult(requestCode, resultCode, data)){ return; }
        if (CountryPicker.OnActivityResult(requestCode, resultCode, data)){ return; }

        // Only an Ok result is handled. A cancelled validation leaves the form unchanged and
        // nothing is saved.
        if (requestCode == addressValidationActivityResult && resultCode == Result.Ok)
        {
            // The chosen suggestion overwrites street, number, box and company. The save then goes
            // through the command that skips address validation.
            var resultItemString = data!.GetStringExtra("result");
            var resultItem = JsonConvert.DeserializeObject<AddressValidationResultItemViewModel>(resultItemString);
            ViewModel.Street = resultItem!.Street;
            ViewModel.Number = resultItem.Number;
            ViewModel.Box = resultItem.Box;
            ViewModel.Company = resultItem.Company;
            ViewModel.OnSaveRecipientClickSkippingAddressValidationCommand.Execute().Subscribe();
        }
    }

    void ConfigureView()
    {
        // The layout must be set before the FindViewById lookups below, or they would find
        // nothing.
        SetContentView(global::Postcard.Mobile.Client.Sydatia.Android.Resource.Layout.activity_create_contact_address);
        _subtitle = FindViewById<TextView>(Resource.Id.txt_subtitle)!;
        _firstname = FindViewById<TextInputLayout>(Resource.Id.input_firstname)!;
        _lastname = FindViewById<TextInputLayout>(Resource.Id.input_lastname)!;
        _extra = FindViewById<TextInputLayout>(Resource.Id.input_extra)!;
        _street = FindViewById<TextInputLayout>(Resource.Id.input_street)!;
        _number = FindViewById<TextInputLayout>(Resource.Id.input_number)!;
        _box = FindViewById<TextInputLayout>(Resource.Id.input_box)!;
        _postalCode = FindViewById<TextInputLayout>(Resource.Id.input_postal_code)!;
        _city = FindViewById<TextInputLayout>(Resource.Id.input_city)!;
        _state = FindViewById<TextInputLayout>(Resource.Id.input_state)!;
        _country = FindViewById<TextInputLayout>(Resource.Id.input_country)!;
        _birthdate = FindViewById<TextInputLayout>(Resource.Id.input_birthdate)!;
        _birthdayDisclaimer = FindViewById<TextView>(Resource.Id.txt_birthday_disclaimer)!;
        _birthdayTitle = FindViewById<TextView>(Resource.Id.txt_birthday_title)!;
        _birthdayClearBtn = FindViewById<ImageButton>(Resource.Id.recipients_create_contact_address_birthday_clear)!;

        // L provides the localized strings for the title, hints and labels.
        SupportActionBar!.Title = L.recipient_address_title;
        _subtitle.Text = L.recipient_address_subtitle;
        _firstname.Hint = L.recipient_address_firstname;
        _lastname.Hint = L.recipient_address_lastname;
        _extra.Hint = L.recipient_address_extra;
        _street.Hint = L.recipient_address_street;
        _number.Hint = L.recipient_address_number;
        _box.Hint = L.recipient_address_box;
        _postalCode.Hint = L.recipient_address_postalcode;
        _city.Hint = L.recipient_address_city;
        _state.Hint = L.recipient_address_state;
        _country.Hint = L.recipient_address_country;
        _birthdate.Hint = L.recipient_birthday_title;
        _birthdayTitle.Text = L.recipient_birthday_title;
        _birthdayDisclaimer.Text = L.recipient_birthday_disclaimer;

        // Touching country or birthdate does not give focus or open the keyboard. Their click
        // handlers open the country picker and the date sheet instead.
        _country.EditText!.FocusableInTouchMode = false;
        _birthdate.EditText!.FocusableInTouchMode = false;

        // Made once and seeded with the current birth date. Done closes the bottom sheet and
        // writes the date back. The Done handler expects the sheet to exist, which
        // ShowDatePickerDialog ensures before the picker can be seen.
        _flexibleDatePicker = new(this)
        {
            Date = ViewModel.BirthDate,
            OnDoneButtonClicked = (birthdate) =>
            {
                _bottomSheetDialog!.Dismiss();
                ViewModel.BirthDate = birthdate;
            }
        };
    }

    private BottomSheetDialog? _bottomSheetDialog;
    /// <summary>
    /// The sheet is built on first use and reused afterwards, so the date picker view is attached
    /// to it only once.
    /// </summary>
    private void ShowDatePickerDialog()
    {
        if (_bottomSheetDialog == null)
        {
            _bottomSheetDialog = new BottomSheetDialog(this);
            _bottomSheetDialog.SetContentView(_flexibleDatePicker);
        }

        _bottomSheetDialog.Show();
    }

    void ConfigureBindings()
    {
        // These bindings live only while the activity is active and are disposed through
        // disposeBag when it deactivates.
        this.WhenActivated(disposeBag =>
        {        
            // Two-way bindings, so text the user types and values the view model sets stay the
            // same in both places.
            this.Bind(ViewModel,
                vm => vm.FirstName,
                activity => activity._firstname.EditText!.Text)
                .DisposeWith(disposeBag);
            this.Bind(ViewModel,
                vm => vm.LastName,
                activity => activity._lastname.EditText!.Text)
                .DisposeWith(disposeBag);
            this.Bind(ViewModel,
                vm => vm.Company,
                activity => activity._extra.EditText!.Text)
                .DisposeWith(disposeBag);
            this.Bind(ViewModel,
                vm => vm.Street,
                activity => activity._street.EditText!.Text)
                .DisposeWith(disposeBag);
            this.Bind(ViewModel,
                vm => vm.Number,
                activity => activity._number.EditText!.Text)
                .DisposeWith(disposeBag);
            this.Bind(ViewModel,
                vm => vm.Box,
                activity => activity._box.EditText!.Text)
                .DisposeWith(disposeBag);
            this.Bind(ViewModel,
                vm => vm.PostalCode,
                activity => activity._postalCode.EditText!.Text)
                .DisposeWith(disposeBag);
            this.Bind(ViewModel,
                vm => vm.State,
                activity => activity._state.EditText!.Text)
                .DisposeWith(disposeBag);
            this.Bind(ViewModel,
                vm => vm.CityName,
                activity => activity._city.EditText!.Text)
                .DisposeWith(disposeBag);
            // Country is one-way because it changes only through the country picker. City stays
            // two-way because it can be typed when the country is not the default.
            this.OneWayBind(ViewModel,
                vm => vm.CountryName,
                activity => activity._country.EditText!.Text)
                .DisposeWith(disposeBag);
            // Gone rather than Invisible, so the hidden state field takes up no space in the
            // layout.
            this.OneWayBind(ViewModel,
                vm => vm.StateEnabled,
                activity => activity._state.Visibility, value =>
                {
                    return value ? ViewStates.Visible : ViewStates.Gone;
                })
                .DisposeWith(disposeBag);
            this.OneWayBind(ViewModel,
                vm => vm.BirthdayFormatted,
                view => view._birthdate.EditText!.Text)
                .DisposeWith(disposeBag);

            // bind screen -> viewmodel when text is set to empty
            this
                .WhenAnyValue(view => view._birthdate.EditText!.Text)
                .Where(string.IsNullOrWhiteSpace)
                .Select(_ => DateTime.MinValue)
                .BindTo(ViewModel, vm => vm.BirthDate)
                .DisposeWith(disposeBag);

            // bind viewmodel -> screen
            this
                .WhenAnyValue(v => v.ViewModel.BirthDate)
                .BindTo(_flexibleDatePicker, dp => dp.Date)
                .DisposeWith(disposeBag);

            // Shows the clear button only when the birthday text has content. For example,
            // clearing the text to "" hides the button, and the whitespace filter above then sets
            // BirthDate to DateTime.MinValue.
            this
                .WhenAnyValue(v => v._birthdate.EditText!.Text)
                .Select(string.IsNullOrWhiteSpace)
                .Subscribe(isEmpty =>
                {
                    _birthdayClearBtn.Visibility = isEmpty ? ViewStates.Gone : ViewStates.Visible;
                })
                .DisposeWith(disposeBag);

            // A tap on the birthday field opens the bottom sheet date picker, because the field is
            // not touch-focusable.
            _birthdate.EditText.Events().Click
                .Subscribe(_ => ShowDatePickerDialog())
                .DisposeWith(disposeBag);

            // Validation messages from the view model appear as inline errors on their fields.
            // Box, state and country have no error binding.
            this.OneWayBind(ViewModel,
                vm => vm.FirstNameError,
                activity => activity._firstname.EditText!.Error)
                .DisposeWith(disposeBag);
            this.OneWayBind(ViewModel,
                vm => vm.LastNameError,
                activity => activity._lastname.EditText!.Error)
                .DisposeWith(disposeBag);
            this.OneWayBind(ViewModel,
                vm => vm.ExtraError,
                activity => activity._extra.EditText!.Error)
                .DisposeWith(disposeBag);
            this.OneWayBind(ViewModel,
                vm => vm.StreetError,
                activity => activity._street.EditText!.Error)
                .DisposeWith(disposeBag);
            this.OneWayBind(ViewModel,
                vm => vm.NumberError,
                activity => activity._number.EditText!.Error)
                .DisposeWith(disposeBag);
            this.OneWayBind(ViewModel,
                vm => vm.CityError,
                activity => activity._city.EditText!.Error)
                .DisposeWith(disposeBag);
            this.OneWayBind(ViewModel,
                vm => vm.PostalCodeError,
                activity => activity._postalCode.EditText!.Error)
                .DisposeWith(disposeBag);

            // When IsDefaultCountry is true, city and postal code become non-focusable, so a tap
            // goes to OnCityClick and the city picker. For any other country both fields can be
            // typed in freely.
            this
                .WhenAnyValue(a => a.ViewModel.IsDefaultCountry)
                .Select(b => !b)
                .BindTo(_city, textInput => textInput.EditText!.FocusableInTouchMode)
                .DisposeWith(disposeBag);

            this
                .WhenAnyValue(a => a.ViewModel.IsDefaultCountry)
                .Select(b => !b)
                .BindTo(_postalCode, textInput => textInput.EditText!.FocusableInTouchMode)
                .DisposeWith(disposeBag);

            // Only the text is cleared here. The birthday bindings then reset BirthDate and hide
            // this button.
            _birthdayClearBtn.Events().Click.Subscribe(_ =>
            {
                _birthdate.EditText.Text = string.Empty;
            }).DisposeWith(disposeBag);

            // The country can be changed only through the picker. Its result updates the view
            // model and the field in the Picked handler set in OnCreate.
            this._country.EditText!.Events().Click.Subscribe(_ =>
            {
                CountryPicker.Pick();
            }).DisposeWith(disposeBag);

            this._city.EditText!.Events().Click.Subscribe(OnCityClick).DisposeWith(disposeBag);
            this._postalCode.EditText!.Events().Click.Subscribe(OnCityClick).DisposeWith(disposeBag);

        });
    }

    /// <summary>
    /// Shared by the city and postal code fields. Outside the default country a tap does nothing
    /// extra and the field works as a normal text input.
    /// </summary>
    private void OnCityClick(EventArgs eventArgs)
    {
        if (ViewModel.IsDefaultCountry)
        {
            CityPicker.Pick();
        }
    }

    Task DoneAsync()
    {
        // The caller discards this task, so the save's outcome is seen only through the delegate
        // callbacks.
        return Controller.OnSaveClickAsync();
    }
    
    void ClosePicker()
    {
        // The result intent carries the serialized view model under KeyContactAddress, so the
        // caller can read it back with GetData.
        Intent intent = new Intent();
        string recipientString = JsonConvert.SerializeObject(ViewModel);
        intent.PutExtra(KeyContactAddress, recipientString);
        SetResult(Result.Ok, intent);
        Finish();
    }

    /// <summary>
    /// These view references are assigned in ConfigureView and are null before it runs.
    /// </summary>
    TextView _subtitle { get; set; }
    TextInputLayout _firstname { get; set; }
    TextInputLayout _lastname { get; set; }
    TextInputLayout _extra { get; set; }
    TextInputLayout _street { get; set; }
    TextInputLayout _number { get; set; }
    TextInputLayout _box { get; set; }
    TextInputLayout _postalCode { get; set; }
    TextInputLayout _city { get; set; }
    TextInputLayout _state { get; set; }
    TextInputLayout _country { get; set; }
    TextInputLayout _birthdate { get; set; }
    TextView _birthdayDisclaimer { get; set; }
    TextView _birthdayTitle { get; set; }

    ImageButton _birthdayClearBtn { get; set; }

    /// <summary>
    /// Its Date follows ViewModel.BirthDate through a binding. Its Done callback writes the chosen
    /// date back to the view model.
    /// </summary>
    FlexibleDatePickerView _flexibleDatePicker { get; set; }

    public override bool OnCreateOptionsMenu(IMenu? menu)
    {
        MenuInflater.Inflate(Resource.Menu.activity_create_recipient_address, menu!);
        // The menu title comes from localized text instead of the menu resource.
        menu!.FindItem(Resource.Id.btn_confirm).SetTitle(L.mp_general_ok);
        return true;
    }

    public override bool OnOptionsItemSelected(IMenuItem item)
    {
        if (item.ItemId == Resource.Id.btn_confirm)
        {
            // Returns true at once, without waiting for the save to finish.
            _ = DoneAsync();
            return true;
        }

        return base.OnOptionsItemSelected(item);
    }

    /// <summary>
    /// Returns null when the intent lacks the extra. It reads both the launch intent here and the
    /// result intent that ClosePicker builds for the caller.
    /// </summary>
    public static CreateOrEditContactViewModel? GetData(Intent intent)
    {
        string recipientString = intent.GetStringExtra(KeyContactAddress);

        if (recipientString == null)
        {
            return null;
        }

        CreateOrEditContactViewModel viewModel = (CreateOrEditContactViewModel) JsonConvert.DeserializeObject(recipientString, typeof(CreateOrEditContactViewModel));
        return viewModel;
    }

    /// <summary>
    /// With a null address the intent is returned untouched, and the screen then opens with the
    /// view model it already has. The same intent is returned, so the call can be chained.
    /// </summary>
    public static Intent PrefillData(Intent intent, CreateOrEditContactViewModel? recipientAddress)
    {
        if (recipientAddress == null)
        {
            return intent;
        }
        string recipientString = JsonConvert.SerializeObject(recipientAddress);
        intent.PutExtra(KeyContactAddress, recipientString);
        return intent;
    }
}
