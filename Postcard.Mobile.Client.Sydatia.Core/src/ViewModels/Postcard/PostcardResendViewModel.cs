/*
 * Drives the resend step of the postcard flow: a command forwards the resend to the parent's
 * delegate and then disables itself by setting CardReady.
 */
using Postcard.Mobile.Client.Sydatia.Core.Models;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using System.Reactive;
using System.Reactive.Linq;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard;

public class PostcardResendViewModel : BaseChildPostcardViewModel
{

    public override Step Step { get { return Step.Resend; } }

    public override string Title { get; }

    public ReactiveCommand<Unit, Unit> ResendCardCommand {
        get {
            // A new command is built on each read; its canExecute turns false once CardReady is
            // set, so a finished resend cannot be run again through it.
            return ReactiveCommand.CreateFromTask(ResendAsync,
                outputScheduler: null,
                canExecute: this.WhenAnyValue(vm => vm.CardReady).Select(cardReady => !cardReady));
        }
    }

    public Layout DefaultLayout
    {
        get {
            // First throws if the delegate returns no layouts.
            return Parent.Delegate.GetLayouts().First();
        }
    }

    public string ResendLoadingMessage {
        get { return Parent.LocalizedModel.ResendLoadingMessage; }
    }

    [Reactive] private bool CardReady { get; set; }



    private async Task ResendAsync()
    {
        if(CardReady)
        {
            return;
        }

        await Parent.Delegate.OnResendEventAsync();

        CardReady = true;
    }

}
