/*
 * Registers one handler on each of three core interactions. Each handler shows an alert on the
 * activity in front, and the store handler also opens this app's store page. Every handler sets a
 * Unit output so its interaction completes. The store handler keeps the context passed in and uses
 * it on every later call.
 */
using Android.Content;
using AndroidX.AppCompat.App;
using Microsoft.Maui.ApplicationModel;
using Postcard.Mobile.Client.Sydatia.Android.App.Components.Fragment.Dialog;
using Postcard.Mobile.Client.Sydatia.Core.Interactions;
using Postcard.Mobile.Client.Sydatia.Core.Interactions.Exceptions;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Alert;
using ReactiveUI;
using System.Reactive;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Interaction;

/// <summary>
/// Handles the core's display interactions on the screen in front: alerts, exception messages and
/// the redirection to the store.
/// </summary>
public static class InteractionRegistration
{
    public static void RegisterInteractions(Context context)
    {
        ExceptionInteractions.DisplayAlertView.RegisterHandler(interaction =>
        {
            ShowAlert(interaction.Input);
            // ReactiveUI treats an interaction whose handlers set no output as unhandled, and the
            // caller then gets an UnhandledInteractionException.
            interaction.SetOutput(Unit.Default);
        });

        ExceptionInteractions.DisplayExceptionAlert.RegisterHandler(interaction =>
        {
            ShowAlert(AlertFor(interaction.Input));
            interaction.SetOutput(Unit.Default);
        });

        ExceptionInteractions.RedirectToStore.RegisterHandler(interaction =>
        {
            ShowAlert(AlertFor(interaction.Input));
            var storeIntent = new Intent(Intent.ActionView, global::Android.Net.Uri.Parse($"market://details?id={context.PackageName}"));
            // NewTask lets the store open from a context that is not an activity.
            storeIntent.AddFlags(ActivityFlags.NewTask);
            context.StartActivity(storeIntent);
            interaction.SetOutput(Unit.Default);
        });
    }

    private static AlertViewModel AlertFor(InteractionExceptionMessage message) => new()
    {
        Title = message.Title,
        Message = message.Message,
        AlertActionOneType = AlertActionType.Ok
    };

    private static void ShowAlert(AlertViewModel viewModel)
    {
        // With no AppCompatActivity in front, no alert is shown, yet the handlers still complete
        // their interaction.
        if (Platform.CurrentActivity is not AppCompatActivity activity)
        {
            return;
        }

        var alert = new AlertPostcardDialogFragment
        {
            Arguments = AlertPostcardDialogFragment.GenerateArguments(viewModel)
        };
        alert.Show(activity.SupportFragmentManager, nameof(AlertPostcardDialogFragment));
    }
}
