/*
 * Wires the postcard screen's options menu, card flipping, state saving and the change-or-delete
 * video sheet to the view model. Menu and sheet clicks only run view model commands. HasVideo
 * changes rebuild the menu so the play item follows the card's content. ShowRecto and ShowVerso
 * are called from the CurrentPage subscription in InitView. The card id and step are saved here
 * and read back in OnCreate.
 */
using System;
using System.Collections.Generic;
using Android.OS;
using Android.Views;
using Quaritro.Xamarin.PhotoEditor;
using Postcard.Mobile.Client.Sydatia.Android.App.Dialogs;
using Postcard.Mobile.Client.Sydatia.Android.Helpers;
using ReactiveUI;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Postcard;

public partial class PostcardActivity
{
    /// <summary>
    /// Inflates the postcard menu and sets the play item's localized title; returning true makes
    /// the menu show.
    /// </summary>
    public override bool OnCreateOptionsMenu(IMenu menu)
    {
        MenuInflater.Inflate(Resource.Menu.postcard, menu);
        menu.FindItem(Resource.Id.play_video).SetTitle(L.postcard_play_video);
        return true;
    }

    // The play button shows only on a card with a video.
    private void OnHasVideo(bool hasVideo) => InvalidateOptionsMenu();

    /// <summary>
    /// Runs after each InvalidateOptionsMenu, so the play item's visibility tracks
    /// ViewModel.HasVideo.
    /// </summary>
    public override bool OnPrepareOptionsMenu(IMenu menu)
    {
        menu.FindItem(Resource.Id.play_video).SetVisible(ViewModel.HasVideo);
        return base.OnPrepareOptionsMenu(menu);
    }

    public override bool OnOptionsItemSelected(IMenuItem item)
    {
        if (item.ItemId == Resource.Id.play_video)
        {
            ViewModel.PlayVideoClickCommand.Execute().Subscribe();
            return true;
        }

        return base.OnOptionsItemSelected(item);
    }

    /// <summary>
    /// Animates only when the verso is on screen; from any other child, such as at first display,
    /// it switches to the recto with no animation.
    /// </summary>
    private void ShowRecto()
    {
        // The flip direction differs from ShowVerso, so going back and forth turns the card the
        // opposite way each time.
        if (_card.DisplayedChild == _card.IndexOfChild(_postcardVerso))
        {
            AnimationHelpers.FlipTransition(_card, FlipDirection.RightLeft, _card.IndexOfChild(_postcardRecto), 400);
            return;
        }

        _card.DisplayedChild = _card.IndexOfChild(_postcardRecto);
    }

    private void ShowVerso()
    {
        if (_card.DisplayedChild == _card.IndexOfChild(_postcardRecto))
        {
            AnimationHelpers.FlipTransition(_card, FlipDirection.LeftRight, _card.IndexOfChild(_postcardVerso), 400);
            return;
        }

        _card.DisplayedChild = _card.IndexOfChild(_postcardVerso);
    }

    public IPhotoEditorView GetPhotoEditorView()
    {
        return _photoEditorView;
    }

    /// <summary>
    /// The system back press becomes a view model command; the activity's own back navigation
    /// happens later through OnBack or the alert dialog callbacks.
    /// </summary>
    public override void OnBackPressed()
    {
        ViewModel.BackClickCommand.Execute().Subscribe();
    }

    /// <summary>
    /// OnCreate reads these two keys back when the activity is recreated.
    /// </summary>
    protected override void OnSaveInstanceState(Bundle outState)
    {
        base.OnSaveInstanceState(outState);
        // A Bundle int can't hold null, so a missing card id is saved as -1; OnCreate turns -1
        // back into null.
        outState.PutInt("cardid", ViewModel.CardId.GetValueOrDefault(-1));
        outState.PutInt("currentStep", ViewModel.VirtualIndex);
    }

    /// <summary>
    /// Shows the change-or-delete video sheet at most once at a time.
    /// </summary>
    public void OnShowEditOrRemoveAlertVideo()
    {
        // A sheet that is already resumed is left alone, so repeated calls don't stack sheets.
        if (_menu != null && _menu.IsResumed)
            return;

        // A sheet that exists but isn't resumed is dismissed and dropped before a fresh one is
        // created.
        if (_menu != null)
        {
            _menu.DismissAllowingStateLoss();
            _menu = null;
        }

        _menu = MenuBottomSheetDialogFragment.Instantiate(this, nameof(MenuBottomSheetDialogFragment), DeleteOrChangeVideoMenu);
        _menu.Show(SupportFragmentManager, nameof(MenuBottomSheetDialogFragment));
    }

    /// <summary>
    /// The id is one of the values DeleteOrChangeVideoMenu gave the sheet; Change and Delete run
    /// commands and leave the sheet for the view model's flow.
    /// </summary>
    public void OnMenuBottomSheetDialogItemClick(int id)
    {
        switch ((DeleteOrChangeVideoMenuItem)id)
        {
            case DeleteOrChangeVideoMenuItem.Change:
                ViewModel.WantAddVideoCommand.Execute().Subscribe();
                break;
            case DeleteOrChangeVideoMenuItem.Delete:
                ViewModel.WantDeleteVideoCommand.Execute().Subscribe();
                break;
            // Only Cancel dismisses the sheet here and clears _menu, so the next request builds a
            // new one.
            case DeleteOrChangeVideoMenuItem.Cancel:
                _menu.DismissAllowingStateLoss();
                _menu = null;
                break;
            // Any id outside the three menu values throws.
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Builds a new list on each read, with the enum values as ids so
    /// OnMenuBottomSheetDialogItemClick can cast them back.
    /// </summary>
    private List<MenuItemViewModel> DeleteOrChangeVideoMenu => new List<MenuItemViewModel>
    {
        new MenuItemViewModel { Id = (int)DeleteOrChangeVideoMenuItem.Change, Label = LocalizeModel.ChangeOrDeleteVideoAlertChangeButton },
        new MenuItemViewModel { Id = (int)DeleteOrChangeVideoMenuItem.Delete, Label = LocalizeModel.ChangeOrDeleteVideoAlertDeleteButton },
        new MenuItemViewModel { Id = (int)DeleteOrChangeVideoMenuItem.Cancel, Label = LocalizeModel.ChangeOrDeleteVideoAlertCancelButton }
    };
}
