/*
 * Runs the wizard's video step: Next routes back to the step in FromStep or else to Layout, and
 * picking a video flags the parent card, awaits the parent delegate, then advances the wizard.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard
{
    using System;
    using System.IO;
    using System.Reactive;
    using System.Reactive.Linq;
    using ReactiveUI;

    public class PostcardVideoViewModel : BaseChildPostcardViewModel
    {
        public PostcardVideoViewModel()
        {
            // Handlers for this interaction are invoked on the main thread scheduler.
            CheckCameraPermission = new Interaction<Unit, Microsoft.Maui.ApplicationModel.PermissionStatus>(RxApp.MainThreadScheduler);
        }
        public override Step Step { get => global::Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard.Step.Video; }
        public override string Title => Parent.LocalizedModel.Video;
        public Step FromStep { get; set; }
        public Interaction<Unit, Microsoft.Maui.ApplicationModel.PermissionStatus> CheckCameraPermission { get; private set; }
        public override int Next()
        {
            // A position of 0 is treated as no usable origin and falls back to Layout's position.
            int next = Parent.GetChildPositionForStep(FromStep);

            if (next == 0)
            {
                next = Parent.GetChildPositionForStep(Step.Layout);
            }

            return next;
        }
        public ReactiveCommand<Tuple<int, string, string>, Unit> VideoClickCommand => ReactiveCommand.CreateFromTask<Tuple<int, string, string>>(
            async (tuple) => 
            {
                Parent.HasVideo = true;

                // The next-step command fires only after this await completes.
                await Parent.Delegate.OnVideoChangeAsync(tuple.Item1, tuple.Item2, tuple.Item3);
                Parent.NextStepClickCommand.Execute().Subscribe(); 
            }
        );
    }
}
