/*
 * Hosts the settings screen. It shows the view model's items in a vertical RecyclerView, and it is
 * registered as the controller's delegate, so each item action arrives here to navigate, dial,
 * open a store page or show a page in a Chrome Custom Tab. Account deletion runs in three steps.
 * OnDeleteMyAccount shows a confirmation dialog, the dialog's first button executes the view
 * model's OnDeleteMyAccount command, and that command's output, observed in ConfigureBindings,
 * opens the localized deletion URL.
 */
using System.Reactive.Disposables.Fluent;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Net;
using Android.OS;
using AndroidX.RecyclerView.Widget;
using DynamicData;
using DynamicData.Binding;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Contacts;
using Postcard.Mobile.Client.Sydatia.Android.App.Components.Activity;
using Postcard.Mobile.Client.Sydatia.Android.App.Components.Fragment.Dialog;
using Postcard.Mobile.Client.Sydatia.Android.Helpers.Dialog;
using Postcard.Mobile.Client.Sydatia.Core.CrossControllers;
using Postcard.Mobile.Client.Sydatia.Core.Delegate;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Alert;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Settings;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Settings.Item;
using AndroidX.Browser.CustomTabs;
using AndroidX.Core.Content;
using ReactiveUI;
using System.Reactive.Linq;
using System.Reactive;
using ReactiveUI.AndroidX;
using System;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Settings;
using Uri = Android.Net.Uri;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Settings;

[Activity(Theme = "@style/MobilePostcard.Theme.Light.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
public class SettingsActivity : TabBarActivity<SettingsViewModel, SettingsLocalizedModel, SettingsCrossController>, SettingsCrossControllerDelegate, IAlertPostcardDialogFragmentDelegate
{
    private RecyclerView RecyclerView { get; set; }
    
    public void OnSignIn()
    {
        ApplicationNavigationService.OpenSignInWelcome(this);
    }

    public void OnAccount()
    {
        ApplicationNavigationService.OpenAccount(this);
    }

    public void OnFAQ(string url)
    {
        OpenChromeCustomTabs(url);
    }

    public void OnHelpDesk(string phoneNumber)
    {
        var context = this;
        // Only devices that report telephony get the intent; on others the tap does nothing.
        // ActionView with a tel: URI opens the dialer with the number filled in rather than
        // placing the call.
        if (PackageManager?.HasSystemFeature(PackageManager.FeatureTelephony) == true)
        {
            var intent = new Intent(Intent.ActionView);
            intent.SetData(Uri.Parse("tel:" + phoneNumber));
            context.StartActivity(intent);
        }
    }

    public void OnCGU(string url)
    {
        OpenChromeCustomTabs(url);
    }

    public void OnVersion()
    {
        var appPackageName = PackageName;
        try
        {
            // The market: scheme opens the Play Store app on this package's page. Where no app
            // handles it, StartActivity throws ActivityNotFoundException, and the same page is
            // opened as a web URL instead.
            StartActivity(new Intent(Intent.ActionView, Uri.Parse("market://details?id=" + appPackageName)));
        }
        catch (ActivityNotFoundException)
        {
            StartActivity(new Intent(Intent.ActionView, Uri.Parse("https://play.google.com/store/apps/details?id=" + appPackageName)));
        }
    }
    
    public void OnDeleteMyAccount()
    {
        // Only shows the confirmation; the delete command runs from ClickActionOneButton when the
        // dialog reports this tag back.
        AlertPostCardDialogFragmentHelper.CreateAndDisplayDialog(SupportFragmentManager, new AlertDeleteMyAccountViewModel(), AlertPostcardDialogTags.DeleteMyAccount);
    }

    public void OnDebug()
    {
        
    }

    public void OnNoInternet()
    {
    }

    public void OnContact()
    {
        var intent = new Intent(this, typeof(ContactListActivity));
        intent.PutExtra("isSelectable", false);
        StartActivity(intent);
    }

    public void OnTutorial()
    {
        ApplicationNavigationService.OpenSplash(this);
    }

    public void OnVideo()
    {
        ApplicationNavigationService.OpenQRCodeScan(this);
    }

    public void OnDisconnect()
    {
        // Execute() returns a cold observable, so the Subscribe call is what actually runs the
        // logout command.
        ViewModel.OnLogoutClickCommand.Execute().Subscribe();
    }

    public SettingsActivity()
    {
    }
    
    protected override void OnCreate(Bundle savedInstanceState)
    {
        base.OnCreate(savedInstanceState);

        Controller.Delegate = this;
        SetContentView(Resource.Layout.SettingsActivity);

        // Must be assigned before activation, since the WhenActivated block registered next reads
        // it to attach the adapter.
        RecyclerView = FindViewById<RecyclerView>(Resource.Id.recyclerView)!;
        
        ConfigureBindings();
        SupportActionBar!.Title = ViewModel.Title;
        var layoutManager = new LinearLayoutManager(this) { Orientation = LinearLayoutManager.Vertical };

        // Tells RecyclerView that adapter changes don't alter its own size, so it can skip
        // re-measuring itself.
        RecyclerView.HasFixedSize = true; // setHasFixedSize
        RecyclerView.SetLayoutManager(layoutManager); //setLayoutManager
    }

    private void ConfigureBindings()
    {
        // Runs on each activation, building a new adapter from the current Items change set; the
        // subscriptions are disposed through disposeBag on deactivation.
        this.WhenActivated(disposeBag =>
            {
                var adapter = new SettingsAdapter(ViewModel.Items.ToObservableChangeSet<SettingsItemViewModel>());
                RecyclerView.SetAdapter(adapter);
                
                // Emits the current Items value on activation and again whenever the property is
                // reassigned; each emission redraws every row on the main thread.
                this.WhenAnyValue(view => view.ViewModel!.Items).ObserveOn(RxApp.MainThreadScheduler)
                    .Subscribe(data =>
                    {
                        adapter!.NotifyDataSetChanged();
                    })
                    .DisposeWith(disposeBag);
     
                // Fires with each result of the view model's OnDeleteMyAccount command, that is,
                // after the dialog is confirmed, and then shows the deletion page.
                this.WhenAnyObservable(view => view.ViewModel!.OnDeleteMyAccount)
                    .ObserveOn(RxApp.MainThreadScheduler)
                    .Subscribe(_ =>
                    {
                        OpenChromeCustomTabs(LocalizeModel.UrlDeleteMyAccount);
                    }).DisposeWith(disposeBag);
            }
        );  
    }
    
    protected override int GetSelectedItems()
    {
        return Resource.Id.NavMenu;
    }

    private void OpenChromeCustomTabs(string url)
    {
        var builder = new CustomTabsIntent.Builder();
        // Adds the browser's share action, tints the toolbar with the app's primary color and
        // shows the page title instead of only the URL.
        builder.AddDefaultShareMenuItem();
        builder.SetToolbarColor(ContextCompat.GetColor(this, Resource.Color.colorPrimary));
        builder.SetShowTitle(true);
        var customTabsIntent = builder.Build();
        customTabsIntent.LaunchUrl(this, Uri.Parse(url));
    }

    public void ClickActionOneButton(IAlertPostcardDialogFragment sender, string id = null)
    {
        // The dialog passes its tag as a string. If it is null or doesn't parse, tag keeps the
        // enum's zero value, and only a value equal to DeleteMyAccount runs the command.
        Enum.TryParse(id, out AlertPostcardDialogTags tag);
        switch (tag)
        {
            case AlertPostcardDialogTags.DeleteMyAccount:
                ViewModel.OnDeleteMyAccount.Execute().Subscribe();
                break;
            default:
                break;
        }
    }

    public void ClickActionTwoButton(IAlertPostcardDialogFragment sender, string id = null)
    {
        
    }
}
