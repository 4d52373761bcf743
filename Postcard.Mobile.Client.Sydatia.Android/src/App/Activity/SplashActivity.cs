/*
 * Shows the first-run splash as a swipeable pager of info pages with a circle indicator and a skip
 * button, then moves on to the home screen. ConfigureView builds the pager from the generated item
 * view models, one fragment per item. The skip button, and swiping past the last page, both run
 * the view model's OnSkipCommand. Skip, the controller-delegate callback, opens home and closes
 * this activity. Subscriptions live only while the activity is activated.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.ViewPager.Widget;
using Quaritro.Xamarin.CrossPlatform;
using Microsoft.Extensions.DependencyInjection;
using Postcard.Mobile.Client.Sydatia.Android.App.Components.Activity;
using Postcard.Mobile.Client.Sydatia.Android.App.Fragment.Start;
using Postcard.Mobile.Client.Sydatia.Android.App.Navigation;
using Postcard.Mobile.Client.Sydatia.Android.App.Utils;
using Postcard.Mobile.Client.Sydatia.Core.CrossControllers.Splash;
using Postcard.Mobile.Client.Sydatia.Core.Delegate;
using Postcard.Mobile.Client.Sydatia.Core.Helpers;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Splash;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Generated;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.SplashInfos;
using ReactiveMarbles.ObservableEvents;
using ReactiveUI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables.Fluent;
using System.Reactive.Linq;

#nullable enable
namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity;

/// <summary>
/// Locked to portrait and styled with the splash theme without an action bar.
/// </summary>
[Activity(Theme = "@style/MobilePostcard.Splash.Theme.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
public class SplashActivity : MvcActivityBaseWithlocalizedviewModel<SplashInfosViewModel, SplashLocalizedModel, SplashCrossController>, ISplashCrossControllerDelegate
{
  private SplashActivity.SplashFragmentPagerAdapter? _adapter;
  private IApplicationNavigationService? _applicationNavigationService;
  /// <summary>
  /// Once set, the scroll filter rejects every later event, so swiping past the end can trigger the
  /// skip command at most once per activity instance.
  /// </summary>
  private bool IsLastPageSwiped { get; set; }

  /// <summary>
  /// Counts consecutive scroll events seen on the last page with a zero offset; any other event
  /// resets it to zero.
  /// </summary>
  private int CounterPageScroll { get; set; }

  protected IApplicationNavigationService ApplicationNavigationService
  {
    // Resolved from the service locator on first use and cached in the backing field.
    get => this._applicationNavigationService ?? (this._applicationNavigationService = Quaritro.Xamarin.CrossPlatform.ServiceLocator.Current.GetService<IApplicationNavigationService>());
  }

  /// <summary>
  /// Finishing after opening home removes the splash from the back stack.
  /// </summary>
  public void Skip()
  {
    this.ApplicationNavigationService.OpenHome(this, null, ActivityFlags.None);
    this.Finish();
  }

  protected override void OnCreate(global::Android.OS.Bundle? savedInstanceState)
  {
    base.OnCreate(savedInstanceState);
    // Registers this activity as the controller's delegate before the view is configured.
    this.Controller.Delegate = this;
    this.ConfigureView();
  }

  private void ConfigureView()
  {
    this.SetContentView(Resource.Layout.activity_splash);
    this.ViewPager = this.FindViewById<ViewPager>(Resource.Id.splash_view_pager);
    this.Indicator = this.FindViewById<CirclePageIndicator>(Resource.Id.splash_indicator);
    this.SkipButton = this.FindViewById<Button>(Resource.Id.splash_skip_button);
    this.ViewPager.Adapter = new SplashActivity.SplashFragmentPagerAdapter(this.SupportFragmentManager, GeneratedViewModels.SplashInfosItemViewModels.ToList<SplashInfosItemViewModel>());
    // Binding the indicator to the pager makes its dots follow the current page.
    this.Indicator.ViewPager = this.ViewPager;
    this.SkipButton.Text = this.ViewModel.Skip;
    this.WhenActivated((Action<System.Reactive.Disposables.CompositeDisposable>) (disposeBag =>
    {
      // Disposed with the activation bag, so the click handler is detached when the activity
      // deactivates.
      this.SkipButton.Events().Click.ToUnit<EventArgs>().InvokeCommand<Unit, Unit, SplashInfosViewModel>(this.ViewModel, vm => vm.OnSkipCommand).DisposeWith(disposeBag);
      Observable.FromEventPattern<EventHandler<ViewPager.PageScrolledEventArgs>, ViewPager.PageScrolledEventArgs>(h => this.ViewPager.PageScrolled += h, h => this.ViewPager.PageScrolled -= h).Where<EventPattern<ViewPager.PageScrolledEventArgs>>(ep =>
      {
        ViewPager.PageScrolledEventArgs e = ep.EventArgs;
        // The float offset is truncated, so any offset below 1 counts as zero; with 3 pages, only
        // events at position 2 pass this check.
        if (e.Position != this.ViewPager.Adapter.Count - 1 || (int) e.PositionOffset != 0 || this.IsLastPageSwiped)
        {
          this.CounterPageScroll = 0;
          return false;
        }
        // Example: first qualifying event raises the counter to 1 and is dropped; the next
        // consecutive one sets the flag and lets the skip command run.
        if (this.CounterPageScroll != 0)
          return (this.IsLastPageSwiped = true);
        ++this.CounterPageScroll;
        return false;
      }).ToUnit<EventPattern<ViewPager.PageScrolledEventArgs>>().InvokeCommand<Unit, Unit, SplashInfosViewModel>(this.ViewModel, vm => vm.OnSkipCommand).DisposeWith(disposeBag);
    }), this);
  }

  private ViewPager ViewPager { get; set; }

  private CirclePageIndicator Indicator { get; set; }

  private Button SkipButton { get; set; }

  public class SplashFragmentPagerAdapter : FragmentPagerAdapter
  {
    private List<SplashInfosItemViewModel>? _items;

    public SplashFragmentPagerAdapter(AndroidX.Fragment.App.FragmentManager fm, List<SplashInfosItemViewModel> items)
      : base(fm)
    {
      this._items = items;
    }

    public List<SplashInfosItemViewModel>? Items
    {
      get => this._items;
      set
      {
        this._items = value;
        // Tells the pager the page set changed so it rebuilds its pages.
        this.NotifyDataSetChanged();
      }
    }

    /// <summary>
    /// A null list yields zero pages.
    /// </summary>
    public override int Count => this.Items?.Count ?? 0;

    public override AndroidX.Fragment.App.Fragment? GetItem(int position)
    {
      // With a null list a null item is passed to the fragment factory.
      return SplashFragment.NewInstance(this.Items?.ElementAt<SplashInfosItemViewModel>(position));
    }
  }
}
