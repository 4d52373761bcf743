/*
 * Lets the user type a postcard message and pick its font family, size and color, then returns
 * both to the calling activity. A caller fills the launch intent with PrefillData and reads the
 * result intent with GetData and GetFontSettings. The message travels as a plain string extra, and
 * the font settings as a JSON string under a second key. OnCreate seeds the font component and the
 * view model from that intent. Once activated, it binds the text field, the remaining-lines label
 * and the font component to the view model, and shows an alert when a line limit is hit; Done
 * packs the view model's message and font settings into the result and closes.
 */
using System.Reactive.Disposables;
using System.Reactive.Disposables.Fluent;
using System.Reactive.Linq;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using Newtonsoft.Json;
using Postcard.Mobile.Client.Sydatia.Android.App.Components.Activity;
using Postcard.Mobile.Client.Sydatia.Android.App.CustomView.CustomFont;
using Postcard.Mobile.Client.Sydatia.Android.Helpers.Dialog;
using Postcard.Mobile.Client.Sydatia.Android.Helpers.TextViews;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Alert;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard.Verso.Customization.Helpers;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard.Verso.Customization.Menu.Options.Models;
using Postcard.Mobile.Data.Entities.Owned;
using ReactiveUI;
using Activity = Android.App.Activity;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Picker.Message;

/// <summary>
/// This components allows a user to input text.</summary>
[Activity(Theme = "@style/MobilePostcard.Theme.Light.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.StateAlwaysVisible | SoftInput.AdjustResize)]
public class MessagePickerActivity : ToolbarActivity<Core.ViewModels.Postcard.Verso.PostcardMessageViewModel>
{
    /// <summary>
    /// These extra keys are used both for the launch intent and for the result intent, so the
    /// static readers below work on either one.
    /// </summary>
    private const string KeyMessage = "message";
    private const string KeyFontSettings = "fontSettings";
    private EditText _message { get; set; }
    private TextView _remainings { get; set; }

    private CustomFontComponent _customFontComponent { get; set; }

    public static string GetData(Intent intent)
    {
        // Returns null when the intent is null or has no message extra.
        return intent?.GetStringExtra(KeyMessage);
    }

    public static FontSettings GetFontSettings(Intent intent)
    {
        var value = intent?.GetStringExtra(KeyFontSettings);
        // A missing extra gives null, and OnCreate then falls back to the default font.
        if (value == null)
            return null;
        var fontSettings = JsonConvert.DeserializeObject<FontSettings>(value);
        return fontSettings;
    }


    public static Intent PrefillData(Intent intent, string message, FontSettings FontSettings)
    {
        // With no message nothing is written, not even the font settings, so the screen then opens
        // with the default font even if FontSettings was passed.
        if (message == null)
        {
            return intent;
        }

        intent.PutExtra(KeyMessage, message);
        // A null FontSettings is serialized by JSON.NET as the text "null", which GetFontSettings
        // turns back into null.
        intent.PutExtra(KeyFontSettings, JsonConvert.SerializeObject(FontSettings));
        return intent;
    }

    public override bool OnCreateOptionsMenu(IMenu menu)
    {
        MenuInflater.Inflate(Resource.Menu.nav_menu_toolbar_ok_only, menu);
        menu.FindItem(Resource.Id.nav_alert_toolbar_ok).SetTitle(L.mp_general_ok);
        return true;
    }

    public override bool OnOptionsItemSelected(IMenuItem item)
    {
        if (item.ItemId == Resource.Id.nav_alert_toolbar_ok)
        {
            // This OK toolbar item is the only shown path that sets a result and closes the
            // screen.
            Done();
            return true;
        }

        return base.OnOptionsItemSelected(item);
    }

    protected override void OnCreate(Bundle savedInstanceState)
    {
        base.OnCreate(savedInstanceState);
        SetContentView(Resource.Layout.postcard_message_picker_layout);

        //Getting a result from a view
        //See :https://stackoverflow.com/questions/11159615/can-i-get-live-data-back-from-an-activity-without-restarting-the-parent-activi

        _message = FindViewById<EditText>(Resource.Id.message);
        _remainings = FindViewById<TextView>(Resource.Id.message_remaining);
        _customFontComponent = FindViewById<CustomFontComponent>(Resource.Id.customFontComponent);
        _customFontComponent.FragmentManager = SupportFragmentManager;

        var fontSettings = GetFontSettings(Intent);
        if (fontSettings is not null)
        {
            // Turns the stored font name and pixel size back into the enum values the font
            // component expects.
            var fontFamilyAsEnum = fontSettings.Name.ToFont();
            var fontSizeAsEnum = fontSettings.Size.GetFromPixels();
            var fontColor = fontSettings.Color;

            _customFontComponent.InitComponent(fontFamilyAsEnum, fontColor, fontSizeAsEnum);
        }
        else
        {
            _customFontComponent.InitComponent(FontFamily.IndieFlower, 0, FontSize.M); // need this to force calculateValidity
        }

        SupportActionBar.Title = L.message_title;
        var filter = new IInputFilter[] { new DisableEmojiInputFilter() };
        var message = GetData(Intent);
        // The message is set before activation, so the two-way binding starts from the prefilled
        // text and not from an empty field.
        ViewModel.Message = message;
        // SetFilters replaces any input filters the field already had with the emoji filter alone.
        _message.SetFilters(filter);

        this.WhenActivated(disposeBag =>
        {
            // Text Message
            this.Bind(ViewModel, x => x.Message, y => y._message.Text).DisposeWith(disposeBag);
            this.OneWayBind(ViewModel, x => x.RemainingLinesText, y => y._remainings.Text).DisposeWith(disposeBag);
            this.WhenAnyValue(x => x.ViewModel.RemainingLinesTextColor).Subscribe(color =>
            {
                // Only the red, green and blue parts are used, so the label is always drawn
                // opaque.
                _remainings.SetTextColor(new Color(color.R, color.G, color.B));
            }).DisposeWith(disposeBag);

            // Fires once with the current values and again whenever any of the three changes. The
            // tuple items follow the selector order: size, color, family.
            this.WhenAnyValue(activity => activity._customFontComponent.ViewModel.FontSize, activity => activity._customFontComponent.ViewModel.FontColor, activity => activity._customFontComponent.ViewModel.FontFamily)
                    .ObserveOn(RxApp.MainThreadScheduler)
                    .Subscribe(tuple =>
                    {
                        _message.SetTextSize(ComplexUnitType.Sp, (float)tuple.Item1.AdjustedDisplaySizeInPx());
                        // FontColor is read as a packed ARGB int. For example, the default 0 gives
                        // transparent black here, and the next line makes it opaque black.
                        var color = new Color((int)tuple.Item2);
                        var platformColor = new Color(color.R, color.G, color.B); // We want to remove the alpha channel.
                        _message.SetTextColor(platformColor);
                        _message.SetTypeFace(font: tuple.Item3.ToPlatformName(), Resources, PackageName);
                    })
                    .DisposeWith(disposeBag);

            // Customization - Keep value updated                 
            _customFontComponent.WhenAnyValue(a => a.ViewModel.FontFamily).BindTo(this, v => v.ViewModel.FontFamily).DisposeWith(disposeBag);
            _customFontComponent.WhenAnyValue(a => a.ViewModel.FontSize).BindTo(this, v => v.ViewModel.FontSize).DisposeWith(disposeBag);
            _customFontComponent.WhenAnyValue(a => a.ViewModel.FontColor).BindTo(this, v => v.ViewModel.FontColor).DisposeWith(disposeBag);

            // Sends the view model's font size back to the size menu, so the selected entry
            // matches any size the view model settles on.
            this.OneWayBind(ViewModel, a => a.FontSize, a => a._customFontComponent.ViewModel.FontSizeOptionsMenu.SelectedValue).DisposeWith(disposeBag);

            // Lines Reached
            ViewModel.WhenAnyObservable(a => a.MaxlineReachedCommand)
                     .ObserveOn(RxApp.MainThreadScheduler)
                     .Subscribe(_ =>
                     {
                         var item = new AlertViewModel()
                         {
                             Title = L.mp_general_pay_attention,
                             Message = L.message_max_lignes_reached,
                             AlertActionOneType = AlertActionType.Ok
                         };
                         AlertPostCardDialogFragmentHelper.CreateAndDisplayDialog(SupportFragmentManager, item);
                     })
                     .DisposeWith(disposeBag);

            ViewModel.WhenAnyObservable(a => a.MaxLinesForFontSizeReachedCommand)
                     .ObserveOn(RxApp.MainThreadScheduler)
                     .Subscribe(_ =>
                     {
                         var item = new AlertViewModel()
                         {
                             Title = L.mp_general_pay_attention,
                             Message = L.message_max_lignes_reached,
                             AlertActionOneType = AlertActionType.Ok
                         };
                         AlertPostCardDialogFragmentHelper.CreateAndDisplayDialog(SupportFragmentManager, item);
                     })
                     .DisposeWith(disposeBag);
        });

        // Together with the StateAlwaysVisible soft input mode, focusing the field brings up the
        // keyboard when the screen opens.
        _message.RequestFocus();
    }

    private void Cancel()
    {
        SetResult(Result.Canceled);
        Finish();
    }

    private void Done()
    {
        Intent intent = new Intent();
        // The caller reads this back with GetData and the font settings with GetFontSettings,
        // using the same keys as the launch intent.
        intent.PutExtra(KeyMessage, ViewModel.Message);
        var fontData = ViewModel.FontSettings;
        var serializedData = JsonConvert.SerializeObject(fontData);
        intent.PutExtra(KeyFontSettings, serializedData);
        SetResult(Result.Ok, intent);
        Finish();
    }
}
