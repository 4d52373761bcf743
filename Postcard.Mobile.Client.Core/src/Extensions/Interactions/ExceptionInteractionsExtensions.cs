using Postcard.Mobile.Client.Core.Interactions;
using Postcard.Mobile.Client.Core.Interactions.Exceptions;
using Postcard.Mobile.Client.Core.ViewModels.Alert;
using ReactiveUI;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;

namespace Postcard.Mobile.Client.Core.Extensions.Interactions
{
    public static class ExceptionInteractionsExtensions
    {
        /// <summary>
        /// Method to register a display alert view model to handle displaying the Alert in the UI.
        /// </summary>
        /// <typeparam name="TInput">The type of the input of the interaction.</typeparam>
        /// <param name="interaction">The interaction.</param>
        /// <param name="alertModelFactory">A factory function to get the message to display.</param>
        /// <param name="afterInteractionAction">A <see cref="Action"/> to call after the interaction completes.</param>
        /// <exception cref="ArgumentNullException">When any of the parameters are null.</exception>
        /// <returns>The disposable.</returns>
        public static IDisposable DelegateToDisplayAlertViewModel<TInput>(
            this Interaction<TInput, Unit> interaction,
            Func<TInput, AlertViewModel> alertModelFactory,
            Action? afterInteractionAction = null)
        {
            _ = interaction ?? throw new ArgumentNullException(nameof(interaction));
            _ = alertModelFactory ?? throw new ArgumentNullException(nameof(alertModelFactory));

            return interaction.RegisterHandler(async i => {
                await ExceptionInteractions.DisplayAlertView.Handle(alertModelFactory(i.Input))
                                    .ObserveOn(RxApp.MainThreadScheduler)
                                    .ToTask();

                i.SetOutput(Unit.Default);

                afterInteractionAction?.Invoke();
            });
        }

        /// <summary>
        /// Method to register a display view model to handle displaying the exception in the UI.
        /// </summary>
        /// <typeparam name="TInput">The type of the input of the interaction.</typeparam>
        /// <param name="interaction">The interaction.</param>
        /// <param name="messageFactory">A factory function to get the message to display.</param>
        /// <exception cref="ArgumentNullException">When any of the parameters are null.</exception>
        /// <returns>The disposable.</returns>
        public static IDisposable DelegateToDisplayExceptionAlert<TInput>(
            this Interaction<TInput, Unit> interaction,
            Func<TInput, InteractionExceptionMessage> messageFactory)
        {
            _ = interaction ?? throw new ArgumentNullException(nameof(interaction));
            _ = messageFactory ?? throw new ArgumentNullException(nameof(messageFactory));

            return interaction.RegisterHandler(i => {
                ExceptionInteractions.DisplayExceptionAlert.Handle(messageFactory(i.Input))
                                    .ObserveOn(RxApp.MainThreadScheduler)
                                    .Subscribe();

                i.SetOutput(Unit.Default);
            });
        }

        /// <summary>
        /// Method to register a display view model to handle displaying the exception in the UI.
        /// </summary>
        /// <typeparam name="TInput">The type of the input of the interaction.</typeparam>
        /// <param name="interaction">The interaction.</param>
        /// <param name="message">The message to display in an exception model.</param>
        /// <exception cref="ArgumentNullException">When any of the parameters are null.</exception>
        /// <returns>The disposable.</returns>
        public static IDisposable DelegateToDisplayExceptionAlert<TInput>(
            this Interaction<TInput, Unit> interaction,
            InteractionExceptionMessage message)
        {
            _ = interaction ?? throw new ArgumentNullException(nameof(interaction));
            _ = message ?? throw new ArgumentNullException(nameof(message));

            return interaction.DelegateToDisplayExceptionAlert(_ => message);
        }

        /// <summary>
        /// Method to register a display alert view model to handle displaying the Alert in the UI.
        /// </summary>
        /// <typeparam name="TInput">The type of the input of the interaction.</typeparam>
        /// <param name="interaction">The interaction.</param>
        /// <param name="alertViewModel">The view model to display.</param>
        /// <param name="afterInteractionAction">A <see cref="Action"/> to call after the interaction completes.</param>
        /// <exception cref="ArgumentNullException">When any of the parameters are null.</exception>
        /// <returns>The disposable.</returns>
        public static IDisposable DelegateToDisplayAlertViewModel<TInput>(
            this Interaction<TInput, Unit> interaction,
            AlertViewModel alertViewModel,
            Action? afterInteractionAction = null)
        {
            _ = interaction ?? throw new ArgumentNullException(nameof(interaction));
            _ = alertViewModel ?? throw new ArgumentNullException(nameof(alertViewModel));

            return interaction.DelegateToDisplayAlertViewModel(_ => alertViewModel, afterInteractionAction);
        }

        /// <summary>
        /// Method to register a redirect to store to handle redirecting to store app in the UI.
        /// </summary>
        /// <typeparam name="TInput">The type of the input of the interaction.</typeparam>
        /// <param name="interaction">The interaction.</param>
        /// <param name="messageFactory">A factory function to get the message to display.</param>
        /// <exception cref="ArgumentNullException">When any of the parameters are null.</exception>
        /// <returns>The disposable.</returns>
        public static IDisposable DelegateToRedirectToStore<TInput>(
            this Interaction<TInput, Unit> interaction,
            Func<TInput, InteractionExceptionMessage> messageFactory)
        {
            _ = interaction ?? throw new ArgumentNullException(nameof(interaction));
            _ = messageFactory ?? throw new ArgumentNullException(nameof(messageFactory));

            return interaction.RegisterHandler(i => {
                ExceptionInteractions.RedirectToStore.Handle(messageFactory(i.Input))
                                    .ObserveOn(RxApp.MainThreadScheduler)
                                    .Subscribe();

                i.SetOutput(Unit.Default);
            });
        }
    }
}
