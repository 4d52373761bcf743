/*
 * Drives the verso step of the postcard flow: each command forwards a tap to the parent's
 * delegate, which handles recipients, message and sending.
 */
using ReactiveUI;
using System.Reactive;
using System.Reactive.Linq;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard;

public class PostcardVersoViewModel : BaseChildPostcardViewModel
{

    public override Step Step { get { return Step.Verso; } }

    public override string Title
    {
        get { return Parent.LocalizedModel.Verso; }
    }

    public ReactiveCommand<Unit, Unit> AddRecipientCommand
    {
        get
        {
            // Each getter builds a fresh command with no canExecute, so it is always enabled.
            return ReactiveCommand.Create(() =>
            {
                Parent.Delegate.OnRecipientsClick();
            });
        }
    }

    public ReactiveCommand<Unit, Unit> AddMessageCommand
    {
        get
        {
            return ReactiveCommand.Create(() =>
            {
                Parent.Delegate.OnMessageClick();
            });
        }
    }


    public ReactiveCommand<Unit, Unit> SendCommand
    {
        get
        {
            // Built from a task, the command stays busy until the delegate's send completes.
            return ReactiveCommand.CreateFromTask(
            () => Parent.Delegate.OnSendCardClickAsync());
        }
    }
}
