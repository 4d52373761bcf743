/*
 * Exposes the verso step's actions as commands that forward to the parent's delegate: adding a
 * recipient or a message runs synchronously, while sending awaits the delegate's asynchronous
 * send.
 */
namespace Postcard.Mobile.Client.Core.ViewModels.Postcard
{
    using ReactiveUI;

    public class PostcardVersoViewModel : BaseChildPostcardViewModel
    {
        public override Step Step => Step.Verso;

        public override string Title => Parent.LocalizedModel.Verso;

        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> AddRecipientCommand
            => ReactiveCommand.Create(() => { Parent.Delegate.OnRecipientsClick(); });

        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> AddMessageCommand
            => ReactiveCommand.Create(() => { Parent.Delegate.OnMessageClick(); });

        /// <summary>
        /// Because it is built from a task, this command stays busy until the delegate's send
        /// finishes.
        /// </summary>
        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> SendCommand
            => ReactiveCommand.CreateFromTask(() => Parent.Delegate.OnSendCardClickAsync());
    }
}
