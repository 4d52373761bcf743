/*
 * Edits a return address in a form and sends it back to the caller as JSON. On creation, the form
 * is filled from saved instance state or from intent extras, or else the controller is asked for
 * the user's infos. Text fields are two-way bound to the view model, error texts one-way, and the
 * validate button runs the view model's command. City and postal code can't be typed: tapping
 * either opens the city picker, whose result sets ViewModel.City. The controller reports the
 * validation outcome through the delegate methods, and success returns the serialized view model
 * with Result.Ok.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Google.Android.Material.TextField;
using FluentValidation;
using Newtonsoft.Json;
using Postcard.Mobile.Client.Sydatia.Android.App.Components.Activity;
using Postcard.Mobile.Client.Sydatia.Android.App.Picker;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Recipients.Cities;
using Postcard.Mobile.Client.Sydatia.Core.CrossControllers.ReturnAddress;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Register;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.ReturnAddress;
using Postcard.Mobile.Client.Sydatia.Core.Validators;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.City;
using AsyncAwaitBestPractices;
using static Android.Views.View;
using Postcard.Mobile.Client.Sydatia.Core.Helpers;
using System.Reactive.Disposables.Fluent;
using ReactiveUI;
using Android.Text;
using System.Reactive;
using Postcard.Mobile.Client.Sydatia.Core.Models;
using Postcard.Mobile.Client.Sydatia.Core.Delegate;
using ReactiveMarbles.ObservableEvents;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.ReturnAddress
{
    [Activity(Theme = "@style/MobilePostcard.Theme.Light.NoActionBar",
        ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait,
        WindowSoftInputMode = SoftInput.AdjustResize | SoftInput.StateVisible)]
    public class ReturnAddressActivity : ToolbarActivity<ReturnAddressViewModel,
        ReturnAddressLocalizedModel, ReturnAddressCrossController>, IReturnAddressCrossControllerDelegate
    {
        /// <summary>
        /// Intent extra key, shared by the prefill input, GetData and the result of
        /// OnValidateSuccess, so one JSON shape travels both ways.
        /// </summary>
        private const string KeyReturnAddress = "return_address";

        /// <summary>
        /// Set in ConfigureView after SetContentView, and null before it.
        /// </summary>
        TextView SubTitle { get; set; }
        TextInputLayout Firstname { get; set; }
        TextInputLayout Lastname { get; set; }
        TextInputLayout Extra { get; set; }
        TextInputLayout Street { get; set; }
        TextInputLayout PostalCode { get; set; }
        TextInputLayout Number { get; set; }
        TextInputLayout Box { get; set; }
        TextInputLayout City { get; set; }
        Button ValidateButton { get; set; }

        private CityPicker _cityPicker;
        /// <summary>
        /// Created on first access and then reused; the explicit cast throws InvalidCastException
        /// unless this activity is an ActivityComponentWrapper.
        /// </summary>
        protected CityPicker CityPicker =>
                _cityPicker ?? (_cityPicker = new CityPicker((global::Postcard.Mobile.Client.Sydatia.Android.App.Picker.ActivityComponentWrapper)this));


        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Set first so that controller callbacks such as OnValidateSuccess already reach this
            // activity.
            Controller.Delegate = this;

            ConfigureView();
            ConfigureBindings();

            // Subscribed once here rather than in the activation block, so it lasts as long as the
            // activity.
            CityPicker.Picked += (sender, args) => {ViewModel.City = args.Data;};


            // Example: after a rotation the bundle is non-null, so the view model comes from the
            // saved JSON and neither the intent nor the controller is consulted. On a first launch
            // the bundle is null, so prefilled intent data wins; only without it are user infos
            // fetched.
            if (RestoreInstanceState(savedInstanceState) == null)
            {
                var returnAddress = GetData(Intent);
                if (returnAddress != null)
                {
                    ViewModel = returnAddress;
                    return;
                }

                // The task is not awaited, so OnCreate returns before the user infos arrive.
                Controller.GetUserInfosAsync()
                    .SafeFireAndForget();
            }
        }

        /// <summary>
        /// Returns null only when there is no bundle; a bundle without a "viewmodel" entry is still
        /// returned, and the view model is then left as it is.
        /// </summary>
        private Bundle RestoreInstanceState(Bundle savedState)
        {
            if (savedState == null)
                return null;
            var viewModel = savedState.GetString("viewmodel");
            if (!string.IsNullOrEmpty(viewModel))
            {
                ViewModel = JsonConvert.DeserializeObject<ReturnAddressViewModel>(viewModel);
            }

            return savedState;
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);

            // The whole view model is stored as JSON under "viewmodel", the key
            // RestoreInstanceState reads back.
            if (outState != null)
                outState.PutString("viewmodel", JsonConvert.SerializeObject(ViewModel));
        }

        private void ConfigureView()
        {
            SetContentView(Resource.Layout.Activity_ReturnAddress);

            SubTitle = FindViewById<TextView>(Resource.Id.view_subtitle);
            Firstname = FindViewById<TextInputLayout>(Resource.Id.firstname_field);
            Lastname = FindViewById<TextInputLayout>(Resource.Id.lastname_field);
            Extra = FindViewById<TextInputLayout>(Resource.Id.extra_info_field);
            Street = FindViewById<TextInputLayout>(Resource.Id.street_field);
            PostalCode = FindViewById<TextInputLayout>(Resource.Id.postal_code_field);
            Number = FindViewById<TextInputLayout>(Resource.Id.street_number_field);
            Box = FindViewById<TextInputLayout>(Resource.Id.box_field);
            City = FindViewById<TextInputLayout>(Resource.Id.city_field);
            ValidateButton = FindViewById<Button>(Resource.Id.validateButton);

            SupportActionBar.Title = LocalizeModel.Title;
            SubTitle.Text = LocalizeModel.Subtitle;
            Firstname.Hint = LocalizeModel.Firstname;
            Lastname.Hint = LocalizeModel.Lastname;
            Extra.Hint = LocalizeModel.Extra;
            Street.Hint = LocalizeModel.Street;
            Box.Hint = LocalizeModel.Box;
            Number.Hint = LocalizeModel.Number;
            PostalCode.Hint = LocalizeModel.PostalCode;
            City.Hint = LocalizeModel.City;
            ValidateButton.Text = LocalizeModel.ValidateButton;

            // With touch focus off, a tap raises Click instead of focusing the field and opening
            // the keyboard, so these two fields are only filled through the city picker.
            City.EditText.FocusableInTouchMode = false;
            PostalCode.EditText.FocusableInTouchMode = false;
        }

        private void ConfigureBindings()
        {
            this.WhenActivated(disposeBag =>
            {
                // FirstName, LastName, Company, Street, CityName, PostalCode, Number and Box are
                // bound both ways; Extra shows Company.
                this.Bind(ViewModel, viewModel => viewModel.FirstName, activity => activity.Firstname.EditText.Text)
                    .DisposeWith(disposeBag);
                this.Bind(ViewModel, viewModel => viewModel.LastName, activity => activity.Lastname.EditText.Text)
                    .DisposeWith(disposeBag);
                this.Bind(ViewModel, viewModel => viewModel.Company, activity => activity.Extra.EditText.Text)
                    .DisposeWith(disposeBag);
                this.Bind(ViewModel, viewModel => viewModel.Street, activity => activity.Street.EditText.Text)
                    .DisposeWith(disposeBag);
                this.Bind(ViewModel, viewModel => viewModel.CityName, activity => activity.City.EditText.Text)
                    .DisposeWith(disposeBag);
                this.Bind(ViewModel, viewModel => viewModel.PostalCode, activity => activity.PostalCode.EditText.Text)
                    .DisposeWith(disposeBag);
                this.Bind(ViewModel, viewModel => viewModel.Number, activity => activity.Number.EditText.Text)
                    .DisposeWith(disposeBag);
                this.Bind(ViewModel, viewModel => viewModel.Box, activity => activity.Box.EditText.Text)
                    .DisposeWith(disposeBag);

                // Errors flow only from the view model to the fields; City and Box have no error
                // binding.
                this.OneWayBind(ViewModel, viewModel => viewModel.FirstNameError, activity => activity.Firstname.EditText.Error)
                    .DisposeWith(disposeBag);
                this.OneWayBind(ViewModel, viewModel => viewModel.LastNameError, activity => activity.Lastname.EditText.Error)
                    .DisposeWith(disposeBag);
                this.OneWayBind(ViewModel, viewModel => viewModel.StreetError, activity => activity.Street.EditText.Error)
                    .DisposeWith(disposeBag);
                this.OneWayBind(ViewModel, viewModel => viewModel.NumberError, activity => activity.Number.EditText.Error)
                    .DisposeWith(disposeBag);
                this
                    .OneWayBind(ViewModel, viewModel => viewModel.PostalCodeError, activity => activity.PostalCode.EditText.Error)
                    .DisposeWith(disposeBag);
               
                // ViewModel.ValidateClickCommand is read when the activation block runs, so clicks
                // go to the command of the view model set at that moment.
                ValidateButton
                    .Events()
                    .Click
                    .ToUnit()
                    .InvokeCommand(ViewModel.ValidateClickCommand)
                    .DisposeWith(disposeBag);

                // City and PostalCode share one handler, so tapping either field opens the same
                // picker.
                City
                    .EditText
                    .Events()
                    .Click
                    .ToUnit()
                    .Subscribe(_ => CityPicker.Pick())
                    .DisposeWith(disposeBag);

                PostalCode
                    .EditText
                    .Events()
                    .Click
                    .ToUnit()
                    .Subscribe(_ => CityPicker.Pick())
                    .DisposeWith(disposeBag);
            });
        }

        /// <summary>
        /// Every activity result is passed to CityPicker, and none is handled here.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            CityPicker.OnActivityResult(requestCode, resultCode, data);
        }

        /// <summary>
        /// The intent must be non-null; a missing extra gives null, otherwise the JSON is
        /// deserialized into a new view model.
        /// </summary>
        public static ReturnAddressViewModel GetData(Intent intent)
        {
            var value = intent.GetStringExtra(KeyReturnAddress);
            return value == null ? default(ReturnAddressViewModel) : (ReturnAddressViewModel)JsonConvert.DeserializeObject(value, typeof(ReturnAddressViewModel));
        }

        /// <summary>
        /// A null prefill leaves the intent untouched; in both cases the same intent instance is
        /// returned, so calls can be chained.
        /// </summary>
        public static Intent PrefillData(Intent intent, ReturnAddressViewModel prefilledData)
        {
            if (prefilledData == null)
            {
                return intent;
            }

            string serializeObject = JsonConvert.SerializeObject(prefilledData);

            intent.PutExtra(KeyReturnAddress, serializeObject);
            return intent;
        }

        /// <summary>
        /// Called by the controller once validation passes; the caller reads the result back with
        /// GetData, under the same key.
        /// </summary>
        public void OnValidateSuccess()
        {
            var intent = new Intent();
            intent.PutExtra(KeyReturnAddress, JsonConvert.SerializeObject(ViewModel));
            SetResult(Result.Ok, intent);
            Finish();
        }

        public void OnValidateError()
        {
            Toast.MakeText(this, "OnValidateError", ToastLength.Short).Show();
        }

        /// <summary>
        /// Each call returns a new validator instance.
        /// </summary>
        public AbstractValidator<ReturnAddressViewModel> GetReturnAddressValidator()
        {
            return new ReturnAddressValidator();
        }

        public void OnMaxCharExtraFieldReached()
        {
        }
    }

}
