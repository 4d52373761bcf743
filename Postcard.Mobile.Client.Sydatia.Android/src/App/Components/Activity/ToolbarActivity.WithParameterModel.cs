/*
 * Gives the activities that have a parameter model a toolbar as their action bar. Once the content
 * view is set, the toolbar with id toolbar is found and installed with an up arrow, and tapping
 * that arrow acts as the back button.
 */
using Android.Views;
using AndroidX.AppCompat.Widget;
using Postcard.Mobile.Client.Sydatia.Core.CrossControllers;


#nullable enable
namespace Postcard.Mobile.Client.Sydatia.Android.App.Components.Activity;

public class ToolbarActivity<TParameterModel, TViewModel, TLocalizeModel, TController> : MvcActivityBase<TParameterModel, TViewModel, TLocalizeModel, TController>
  where TParameterModel : class
  where TViewModel : class
  where TLocalizeModel : class
  where TController : BaseCrossController<TViewModel, TParameterModel>
{
  protected Toolbar? Toolbar { get; private set; }

  public override void OnContentChanged()
  {
    base.OnContentChanged();
    this.Toolbar = this.FindViewById<Toolbar>(Resource.Id.toolbar);
    // A layout without that toolbar leaves Toolbar null and the action bar as the theme made it.
    if (this.Toolbar == null)
      return;
    this.SetSupportActionBar(this.Toolbar);
    this.SupportActionBar!.SetDisplayHomeAsUpEnabled(this.ShowBackArrow());
    this.SupportActionBar!.SetDisplayShowHomeEnabled(this.ShowBackArrow());
  }

  public override bool OnOptionsItemSelected(IMenuItem item)
  {
    if (item.ItemId != global::Android.Resource.Id.Home)
      return base.OnOptionsItemSelected(item);
    this.OnBackPressed();
    return true;
  }

  /// <summary>
  /// Overridden to hide the up arrow on a screen.
  /// </summary>
  public virtual bool ShowBackArrow() => true;
}
