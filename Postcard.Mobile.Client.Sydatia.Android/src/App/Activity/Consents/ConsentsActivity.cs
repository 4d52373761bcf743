/*
 * Shows a consent screen with three checkbox levels bound two-way to a ConsentsViewModel and
 * reports back to the caller through the activity result. OnCreate first inflates and labels the
 * views and starts the Fetch command, then registers bindings that live only while the activity is
 * activated. While Fetch runs the scrollable content is hidden and the progress bar shown. The
 * screen closes only through the refuse menu item, which yields Canceled, or through a Save
 * result, which yields Ok; the back button and back arrow are disabled.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Disposables.Fluent;
using System.Reactive.Linq;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Widget;
using Postcard.Mobile.Client.Sydatia.Android.App.Components.Activity;
using Postcard.Mobile.Client.Sydatia.Android.App.Utils;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Consents;
using ReactiveUI.AndroidX;
using ReactiveUI;
using AndroidX.SwipeRefreshLayout.Widget;
using ReactiveMarbles.ObservableEvents;
using Android.Content;
using Android.Net;
using Android.Graphics;
using Android.Text.Style;
using Android.Text;
using Uri = Android.Net.Uri;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Consents;

[Activity(Theme = "@style/MobilePostcard.Theme.Light.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
public class ConsentsActivity : ToolbarActivity<ConsentsViewModel>
{
    private ProgressBar progressBar { get; set; }
    private NestedScrollView ScrollView { get; set; }

    private Button ContinueButton { get; set; }
    private TextView Subtitle { get; set;  }

    private CheckBox CheckBoxLvl0 { get; set;  }
    private TextView DisclaimerLvl0 { get; set;  }

    private CheckBox CheckBoxLvl1 { get; set;  }
    private TextView DisclaimerLvl1 { get; set;  }

    private CheckBox CheckBoxLvl2 { get; set;  }

    protected override void OnCreate(Bundle? savedInstanceState)
    {
        base.OnCreate(savedInstanceState);
        ConfigureView();
        SetupBindings();
    }

    /// <summary>
    /// Left empty so the system back button does nothing; the caller always gets an explicit Ok or
    /// Canceled result.
    /// </summary>
    public override void OnBackPressed()
    { }

    /// <summary>
    /// No toolbar back arrow, matching the disabled back button.
    /// </summary>
    public override bool ShowBackArrow() => false;

    public override bool OnCreateOptionsMenu(IMenu? menu)
    {
        MenuInflater.Inflate(Resource.Menu.menu_support, menu);
        // The menu resource's refuse item gets its localized title here.
        menu.FindItem(Resource.Id.action_refuse).SetTitle(L.mp_general_refuse);
        return true;
    }

    public override bool OnOptionsItemSelected(IMenuItem item)
    {
        // Refusing ends the screen with Canceled and skips saving anything.
        if (item.ItemId == Resource.Id.action_refuse)
        {
            SetResult(Result.Canceled);
            Finish();
            return true;
        }
        return base.OnOptionsItemSelected(item);
    }

    /// <summary>
    /// Must run before SetupBindings, because every binding there dereferences these view
    /// properties. Level 2 has a checkbox but no disclaimer view.
    /// </summary>
    private void ConfigureView()
    {
        SetContentView(Resource.Layout.fragment_consent_detail);
        progressBar = FindViewById<ProgressBar>(Resource.Id.progress_bar)!;
        ScrollView = FindViewById<NestedScrollView>(Resource.Id.content_scroll)!;

        ContinueButton = FindViewById<Button>(Resource.Id.consents_button)!;
        Subtitle = FindViewById<TextView>(Resource.Id.consents_subtitle)!;

        CheckBoxLvl0 = FindViewById<CheckBox>(Resource.Id.level_0_checkbox)!;
        DisclaimerLvl0 = FindViewById<TextView>(Resource.Id.level_0_disclaimer)!;

        CheckBoxLvl1 = FindViewById<CheckBox>(Resource.Id.level_1_checkbox)!;
        DisclaimerLvl1 = FindViewById<TextView>(Resource.Id.level_1_disclaimer)!;

        CheckBoxLvl2 = FindViewById<CheckBox>(Resource.Id.level_2_checkbox)!;

        SupportActionBar.Title = L.gcm_title;
        CheckBoxLvl0.Text = L.gcm_level_0_text;
        DisclaimerLvl0.Text = L.gcm_level_0_disclaimer;
        DisclaimerLvl1.Text = L.gcm_level_1_disclaimer;
        CheckBoxLvl1.Text = L.gcm_level_1_text;
        CheckBoxLvl2.Text = L.gcm_level_2_text;

        ContinueButton.Text = L.mp_general_continue;
        
        // These calls come after the plain Text assignments above, and tapping the placeholder
        // part opens the matching localized URL with an ACTION_VIEW intent.
        ViewUtils.SetTextWithLink(CheckBoxLvl0, L.gcm_level_0_text, L.gcm_level_0_cgu_link_placeholder, _ => StartActivity(new Intent(Intent.ActionView, Uri.Parse(L.gcm_level_0_cgu_link))));
        ViewUtils.SetTextWithLink(DisclaimerLvl0, L.gcm_level_0_disclaimer, L.gcm_level_0_privacy_link_placeholder, _ => StartActivity(new Intent(Intent.ActionView, Uri.Parse(L.gcm_level_0_privacy_link))));

        // ReactiveCommand.Execute is lazy, so the empty Subscribe is what actually starts the
        // fetch. It runs from OnCreate, before the bindings are registered.
        ViewModel!.Fetch.Execute().Subscribe();
    }

    private void SetupBindings()
    {
        // Each subscription is added to disposeBag, so it is torn down when the activity
        // deactivates and rebuilt on reactivation.
        this.WhenActivated(disposeBag =>
        {
            this.WhenAnyValue(vc => vc.ViewModel.UserFullName)
                .BindTo(this, vc => vc.Subtitle.Text)
                .DisposeWith(disposeBag);

            // Two-way bindings: ticking a box updates the view model, and view model changes
            // re-tick the box.
            this.Bind(ViewModel, vm => vm.IsLevel0Checked, view => view.CheckBoxLvl0.Checked)
                .DisposeWith(disposeBag);

            this.Bind(ViewModel, vm => vm.IsLevel1Checked, view => view.CheckBoxLvl1.Checked)
                .DisposeWith(disposeBag);

            this.Bind(ViewModel, vm => vm.IsLevel2Checked, view => view.CheckBoxLvl2.Checked)
                .DisposeWith(disposeBag);

            this.WhenAnyValue(view => view.ViewModel!.HidesLevel1)
                .ObserveOn(RxApp.MainThreadScheduler)
                .Subscribe(hidden =>
                {
                    // Gone rather than Invisible, so the hidden level takes no layout space.
                    CheckBoxLvl1.Visibility = hidden ? ViewStates.Gone : ViewStates.Visible;
                    DisclaimerLvl1.Visibility = hidden ? ViewStates.Gone : ViewStates.Visible;
                }).DisposeWith(disposeBag);

            this.WhenAnyValue(view => view.ViewModel!.HidesLevel2)
                .ObserveOn(RxApp.MainThreadScheduler)
                .Subscribe(hidden =>
                {
                    CheckBoxLvl2.Visibility = hidden ? ViewStates.Gone : ViewStates.Visible;
                }).DisposeWith(disposeBag);

            this.WhenAnyObservable(view => view.ViewModel!.Fetch.IsExecuting)
                .Subscribe(isLoading =>
                {
                    // The scroll view is hidden exactly while the progress bar below is shown.
                    ScrollView.Visibility = isLoading ? ViewStates.Gone : ViewStates.Visible;
                })
                .DisposeWith(disposeBag);

            // A ReactiveCommand emits only the results of successful executions, so a failed save
            // leaves the screen open.
            this.WhenAnyObservable(view => view.ViewModel!.Save)
                .ObserveOn(RxApp.MainThreadScheduler)
                .Subscribe(_ =>
                {
                    SetResult(Result.Ok);
                    Finish();
                })
                .DisposeWith(disposeBag);

            // WhenAnyValue yields the IsExecuting observable itself, and Switch follows whichever
            // Fetch command the view model currently holds.
            this.WhenAnyValue(vc => vc.ViewModel!.Fetch.IsExecuting)
                .Switch()
                .Subscribe(isLoading => progressBar.Visibility = isLoading ? ViewStates.Visible : ViewStates.Gone)
                .DisposeWith(disposeBag);
            
            // The continue button triggers Save on click.
            this.BindCommand(ViewModel, vm => vm.Save, view => view.ContinueButton)
                .DisposeWith(disposeBag);
        });
    }
}
