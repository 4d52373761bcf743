/*
 * Shows an alert view model in an AlertPostcardDialogFragment. An optional tag enum's name
 * overwrites the view model's Id, the view model is packed into the fragment arguments, and the
 * dialog is shown only if the fragment manager is not destroyed.
 */
using AndroidX.Fragment.App;
using Postcard.Mobile.Client.Sydatia.Android.App.Components.Fragment;
using Postcard.Mobile.Client.Sydatia.Android.App.Components.Fragment.Dialog;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Alert;

namespace Postcard.Mobile.Client.Sydatia.Android.Helpers.Dialog;

public static class AlertPostCardDialogFragmentHelper
{
#nullable enable
    private static void CreateAndDisplayDialog(this AlertViewModel alertViewModel, FragmentManager fragmentManager,
        string? id = null)
    {
        var dialog = new AlertPostcardDialogFragment();
        // A null id keeps the Id the view model already has.
        if (id != null)
            alertViewModel.Id = id;
        dialog.Arguments = MvcDialogFragmentBase<AlertViewModel>.GenerateArguments(alertViewModel);
        // If the manager is destroyed, the dialog is dropped without being shown and without any
        // error.
        if (!fragmentManager.IsDestroyed)
            dialog.Show(fragmentManager, nameof(AlertPostcardDialogFragment));
    }

    public static void CreateAndDisplayDialog<T>(FragmentManager fragmentManager, T vm,
        AlertPostcardDialogTags? fragmentDialogTag = null) where T : AlertViewModel
    {
        if (fragmentDialogTag.HasValue)
        {
            // The enum's ToString gives the member name, which becomes the view model's Id.
            CreateAndDisplayDialog(vm, fragmentManager, fragmentDialogTag.ToString());
        }
        else
        {
            CreateAndDisplayDialog(vm, fragmentManager);
        }
    }
}
