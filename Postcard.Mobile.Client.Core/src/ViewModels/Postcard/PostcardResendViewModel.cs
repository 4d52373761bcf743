/*
 * Drives the resend step of the postcard flow: a command asks the parent's delegate to resend the
 * card once, and the view reads the first available layout and a localized loading message from
 * the parent.
 */
using Postcard.Mobile.Client.Core.Models;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;

namespace Postcard.Mobile.Client.Core.ViewModels.Postcard
{
    public class PostcardResendViewModel : BaseChildPostcardViewModel
    {
        public override Step Step => Step.Resend;

        public override string Title { get; }

        [Reactive]
        private bool CardReady { get; set; }

        /// <summary>
        /// The command can execute only while CardReady is false, so after one completed resend it
        /// disables itself.
        /// </summary>
        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> ResendCardCommand
            => ReactiveCommand.CreateFromTask(ResendAsync,
                                              this.WhenAnyValue(vm => vm.CardReady).Select(cardReady => !cardReady));

        public Layout DefaultLayout => Parent.Delegate.GetLayouts().First();

        public string ResendLoadingMessage => Parent.LocalizedModel.ResendLoadingMessage;

        private async Task ResendAsync()
        {
            if (CardReady)
                return;

            await Parent.Delegate.OnResendEventAsync();

            CardReady = true;
        }
    }
}
