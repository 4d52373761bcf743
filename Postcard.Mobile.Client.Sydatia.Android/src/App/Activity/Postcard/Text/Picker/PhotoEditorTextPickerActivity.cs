/*
 * A screen for typing a text and choosing its color from a horizontal list of swatches, which
 * returns the text and color to its caller. Reactive bindings tie the edit field to the view
 * model: two-way for the text, and one-way for the selected item's text and background colors. The
 * view model's nested color groups are flattened into a single list that backs the adapter, and a
 * tapped position indexes into that same list. The static GetData and PrefillData helpers read and
 * write the same "message" and "color" intent extras that Done writes, so callers can round-trip a
 * ColoredMessage through an Intent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables.Fluent;
using System.Reactive.Linq;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Postcard.Mobile.Client.Sydatia.Android.App.Components.Activity;
using Postcard.Mobile.Client.Sydatia.Android.App.Components.List;
using Postcard.Mobile.Client.Sydatia.Core.CrossControllers.Customization;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Customization;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Customization;
using ReactiveUI;
using Color = Android.Graphics.Color;
using Result = Android.App.Result;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Postcard.Text.Picker;

/// <summary>
/// StateVisible opens the keyboard when the screen appears, and AdjustResize shrinks the layout so
/// the color list stays above the keyboard.
/// </summary>
[global::Android.App.Activity(Theme = "@style/MobilePostcard.Theme.Light.NoActionBar",
          ScreenOrientation = ScreenOrientation.Portrait,
          WindowSoftInputMode = SoftInput.StateVisible | SoftInput.AdjustResize)]
public class PhotoEditorTextPickerActivity : ToolbarActivity<AddTextViewModel, AddTextLocalizedModel, AddTextCrossController>
{
    private EditText _text { get; set; }
    private RecyclerView _recyclerView { get; set; }

    protected override void OnCreate(Bundle savedInstanceState)
    {
        base.OnCreate(savedInstanceState);

        SetContentView(Resource.Layout.picker_text);
        _text = FindViewById<EditText>(Resource.Id.text);
        _recyclerView = FindViewById<RecyclerView>(Resource.Id.recyclerView);

        SupportActionBar.Title = LocalizeModel.AddText;

        // The filter is applied below, after the hint, to block emoji input in the text field.
        var filters = new IInputFilter[] {new DisableEmojiInputFilter()};

        ConfigureBindings();

        _text.Hint = L.customization_text_enter_text_placeholder;
        _text.SetFilters(filters);

        // When the launching intent carries a message, its text and color prefill the view model.
        // Otherwise GetData returns null and the defaults stay.
        var message = GetData(Intent);
        if (message != null)
        {
            ViewModel.Text = message.Message;
            ViewModel.SelectedColor = message.Color;
        }

        // The colors scroll horizontally in a single row.
        _recyclerView.SetLayoutManager(new LinearLayoutManager(this, LinearLayoutManager.Horizontal, false));
        ConfigureRecyclerViewAdapter();

        _text.RequestFocus();
    }


    #region Menu items

    public override bool OnCreateOptionsMenu(IMenu menu)
    {
        MenuInflater.Inflate(Resource.Menu.menu_photo_editor, menu);
        menu.FindItem(Resource.Id.action_done)
            .SetTitle(L.mp_general_ok);
        return true;
    }

    public override bool OnOptionsItemSelected(IMenuItem item)
    {
        switch (item.ItemId)
        {
            case Resource.Id.action_done:
                Done();
                return true;
            default:
                return base.OnOptionsItemSelected(item);
        }
    }

    #endregion
    #region > ViewBinding

    private void ConfigureBindings()
    {
        // Everything registered here is disposed when the activity is deactivated and set up again
        // when it is reactivated.
        this.WhenActivated(disposeBag =>
        {
            // Two-way binding, so typed text reaches ViewModel.Text and prefilled text appears in
            // the field.
            this.Bind(ViewModel, viewModel => viewModel.Text, activity => activity._text.Text)
                .DisposeWith(disposeBag);

            // A null selection is filtered out, so the text color changes only when an item is
            // actually chosen.
            this.WhenAnyValue(x => x.ViewModel.SelectedItem)
                .ObserveOn(RxApp.MainThreadScheduler)
                .Where(i => i != null)
                .Select(i => i.Color)
                .Subscribe(c => { _text.SetTextColor(new Color(c.ToArgb())); })
                .DisposeWith(disposeBag);

            this.WhenAnyValue(x => x.ViewModel.SelectedItem)
                .ObserveOn(RxApp.MainThreadScheduler)
                .Where(i => i != null)
                .Select(i => i.BackgroundColor)
                .Subscribe(c => { _text.SetBackgroundColor(new Color(c.ToArgb())); })
                .DisposeWith(disposeBag);

            // Each new Colors value rebuilds the flattened list and the adapter contents on the
            // main thread.
            ViewModel.WhenAny(viewModel => viewModel.Colors, selected => selected.Value)
                .ObserveOn(RxApp.MainThreadScheduler)
                .Subscribe(UpdateColors)
                .DisposeWith(disposeBag);
        });
    }

    #endregion

    private ColorViewAdapter _adapter;

    private void ConfigureRecyclerViewAdapter()
    {
        // The adapter and its click handler are created only once, so the handler is never
        // attached twice.
        if (_adapter == null)
        {
            _adapter = new ColorViewAdapter();
            _recyclerView.SetAdapter(_adapter);
            _adapter.ItemClicked += (sender, args) =>
            {
                // The adapter position maps directly into FlattenedItemList, because that same
                // list is given to the adapter as its Items.
                var position = args.GetPosition(_recyclerView);
                PickColor(position);
            };
        }
    }

    #region > Data

    private List<AddTextItemViewModel> FlattenedItemList { get; set; }

    /// <summary>
    /// The groups are joined in order. For example, [[a, b], [c]] becomes [a, b, c], so position 2
    /// selects c.
    /// </summary>
    private void UpdateColors(List<List<AddTextItemViewModel>> items)
    {
        FlattenedItemList = items
            .SelectMany(i => i)
            .ToList();

        _adapter.Items = FlattenedItemList;
    }

    private void PickColor(int position)
    {
        // This depends on UpdateColors having filled FlattenedItemList before any tap can happen.
        var color = FlattenedItemList[position];
        ViewModel.SelectedItem = color;
    }

    /// <summary>
    /// The extra keys here must match the ones read in GetData and written in PrefillData.
    /// </summary>
    private void Done()
    {
        const string KeyMessage = "message";
        const string KeyColor = "color";

        var intent = new Intent();

        intent.PutExtra(KeyMessage, ViewModel.Text);
        // The color is stored as a 32-bit ARGB int, taken from the currently selected item.
        intent.PutExtra(KeyColor, ViewModel.SelectedItem.Color.ToArgb());

        SetResult(Result.Ok, intent);
        Finish();
    }

    /// <summary>
    /// Returns null when the intent has no message. If the message is present but the color is
    /// absent, the color defaults to black.
    /// </summary>
    public static ColoredMessage GetData(Intent intent)
    {
        const string KeyMessage = "message";
        const string KeyColor = "color";

        var message = intent.GetStringExtra(KeyMessage);

        if (message == null)
        {
            return null;
        }

        return new ColoredMessage
        {
            Message = message,
            Color = System.Drawing.Color.FromArgb(intent.GetIntExtra(KeyColor, global::Android.Graphics.Color.Black.ToArgb()))
        };
    }

    /// <summary>
    /// Writes the extras onto the given intent and returns that same instance. A null message
    /// leaves the intent unchanged.
    /// </summary>
    public static Intent PrefillData(Intent intent, ColoredMessage message)
    {
        const string KeyMessage = "message";
        const string KeyColor = "color";

        if (message == null)
        {
            return intent;
        }

        intent.PutExtra(KeyMessage, message.Message);
        intent.PutExtra(KeyColor, message.Color.ToArgb());

        return intent;
    }

    #endregion
}
