/*
 * Extension methods that register a handler on a ReactiveUI interaction returning Unit. The
 * handler turns the interaction's input into an alert model or message and forwards it to one of
 * the shared interactions in ExceptionInteractions: the alert view, the exception alert or the
 * store redirect. The overloads that take a fixed model or message wrap it in a factory that
 * ignores the input and then call the factory overloads. Each method returns the registration's
 * IDisposable, and disposing it removes the handler.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using Postcard.Mobile.Client.Sydatia.Core.Interactions;
using Postcard.Mobile.Client.Sydatia.Core.Interactions.Exceptions;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Alert;
using ReactiveUI;

namespace Postcard.Mobile.Client.Sydatia.Core.Extensions.Interactions;

public static class ExceptionInteractionsExtensions
{
    public static IDisposable DelegateToDisplayAlertViewModel<TInput>(
        this Interaction<TInput, Unit> interaction,
        Func<TInput, AlertViewModel> alertModelFactory,
        Action? afterInteractionAction = null)
    {
        ArgumentNullException.ThrowIfNull(interaction);
        ArgumentNullException.ThrowIfNull(alertModelFactory);

        // The handler awaits the alert interaction on the main thread scheduler before it sets the
        // output, so the original Handle call completes only after the alert interaction has
        // finished. The optional action runs last.
        return interaction.RegisterHandler(async i =>
        {
            var model = alertModelFactory.Invoke(i.Input);
            await ExceptionInteractions.DisplayAlertView.Handle(model)
                .ObserveOn(RxApp.MainThreadScheduler)
                .ToTask();
            i.SetOutput(Unit.Default);
            afterInteractionAction?.Invoke();
        });
    }

    public static IDisposable DelegateToDisplayExceptionAlert<TInput>(
        this Interaction<TInput, Unit> interaction,
        Func<TInput, InteractionExceptionMessage> messageFactory)
    {
        ArgumentNullException.ThrowIfNull(interaction);
        ArgumentNullException.ThrowIfNull(messageFactory);

        return interaction.RegisterHandler(i =>
        {
            var message = messageFactory.Invoke(i.Input);
            // Unlike the alert-view variant, the inner interaction is subscribed without being
            // awaited and the output is set at once, so the caller continues without waiting for
            // the alert.
            ExceptionInteractions.DisplayExceptionAlert.Handle(message)
                .ObserveOn(RxApp.MainThreadScheduler)
                .Subscribe();
            i.SetOutput(Unit.Default);
        });
    }

    public static IDisposable DelegateToDisplayExceptionAlert<TInput>(
        this Interaction<TInput, Unit> interaction,
        InteractionExceptionMessage message)
    {
        ArgumentNullException.ThrowIfNull(interaction);
        ArgumentNullException.ThrowIfNull(message);

        // The same message instance is returned for every input.
        return interaction.DelegateToDisplayExceptionAlert(_ => message);
    }

    public static IDisposable DelegateToDisplayAlertViewModel<TInput>(
        this Interaction<TInput, Unit> interaction,
        AlertViewModel alertViewModel,
        Action? afterInteractionAction = null)
    {
        ArgumentNullException.ThrowIfNull(interaction);
        ArgumentNullException.ThrowIfNull(alertViewModel);

        return interaction.DelegateToDisplayAlertViewModel(_ => alertViewModel, afterInteractionAction);
    }

    /// <summary>
    /// Uses the same pattern as DelegateToDisplayExceptionAlert, but routes the message to the
    /// store redirect interaction.
    /// </summary>
    public static IDisposable DelegateToRedirectToStore<TInput>(
        this Interaction<TInput, Unit> interaction,
        Func<TInput, InteractionExceptionMessage> messageFactory)
    {
        ArgumentNullException.ThrowIfNull(interaction);
        ArgumentNullException.ThrowIfNull(messageFactory);

        return interaction.RegisterHandler(i =>
        {
            var message = messageFactory.Invoke(i.Input);
            ExceptionInteractions.RedirectToStore.Handle(message)
                .ObserveOn(RxApp.MainThreadScheduler)
                .Subscribe();
            i.SetOutput(Unit.Default);
        });
    }
}
