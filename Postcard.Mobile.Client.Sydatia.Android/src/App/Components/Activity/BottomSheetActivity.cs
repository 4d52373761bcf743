/*
 * Adds a collapsible bottom sheet to a toolbar activity: whenever the content view changes, the
 * sheet container is found in the new layout, given a collapsed bottom-sheet behavior, and filled
 * with a view from an overridable factory.
 */
using Android.Views;
using Android.Widget;
using AndroidX.Core.Widget;
using Google.Android.Material.BottomSheet;
using Postcard.Mobile.Client.Sydatia.Core.CrossControllers;
namespace Postcard.Mobile.Client.Sydatia.Android.App.Components.Activity;

public class BottomSheetActivity<TViewModel, TLocalizeModel, TController> : ToolbarActivity<TViewModel, TLocalizeModel, TController>
    where TViewModel : class, new()
    where TLocalizeModel : class
    where TController : BaseCrossController<TViewModel> {

    protected BottomSheetBehavior BottomSheetBh { get; private set; }

    protected NestedScrollView BottomSheet { get; private set; }

    private View BottomSheetContent { get; set; }

    /// <summary>
    /// Drops references into the replaced layout before rebuilding; the new layout must contain
    /// bottomSheet with a bottom-sheet behavior, since BottomSheetBehavior.From requires one.
    /// </summary>
    public override void OnContentChanged() {
        base.OnContentChanged();
        BottomSheet = null;
        BottomSheetContent = null;
        BottomSheetBh = null;
        InitBottomSheet();
    }
    private void InitBottomSheet() {
        //init bottom sheet
        BottomSheet = FindViewById<NestedScrollView>(Resource.Id.bottomSheet);
        BottomSheetBh = BottomSheetBehavior.From(BottomSheet);
        BottomSheetBh.State = BottomSheetBehavior.StateCollapsed;
        BottomSheetContent = OnCreateBottomSheetContent(LayoutInflater, BottomSheet);
        BottomSheet.AddView(BottomSheetContent, new FrameLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent));
    }
    /// <summary>
    /// Override point for the sheet content; the default inflates without attaching because
    /// InitBottomSheet adds it with full-width, wrap-height params.
    /// </summary>
    public virtual View OnCreateBottomSheetContent(LayoutInflater layoutInflater, NestedScrollView parent) {
        return LayoutInflater.Inflate(Resource.Layout.view_create_postcard_bottom_sheet, parent, false);
    }

}
