/*
 * The customization step of the postcard editor. Each command forwards a button tap to the
 * parent's delegate and does nothing if no delegate is set. The video button title switches on
 * whether the parent already has a video.
 */
using System;
using ReactiveUI;
using Unit = System.Reactive.Unit;

namespace Postcard.Mobile.Client.Core.ViewModels.Postcard
{
    public class PostcardCustomizationCardViewModel : BaseChildPostcardViewModel
    {
        public override Step Step => Step.Customization;

        public override string Title => Parent.LocalizedModel.CustomizationCard;

        public ReactiveCommand<Unit, Unit> AddVideoClickCommand => ReactiveCommand.Create(() =>
        {
            Parent.Delegate?.OnAddVideoClick();
        });

        public ReactiveCommand<Unit, Unit> OverlayClickCommand => ReactiveCommand.Create(() =>
        {
            Parent.Delegate?.OnOverlayClick();
        });

        public ReactiveCommand<Unit, Unit> TextClickCommand => ReactiveCommand.Create(() =>
        {
            Parent.Delegate?.OnTextClick();
        });

        public ReactiveCommand<Unit, Unit> StickersClickCommand => ReactiveCommand.Create(() =>
        {
            Parent.Delegate?.OnStickersClick();
        });

        /// <summary>
        /// Reads the parent on each access, so the title reflects the current HasVideo value.
        /// </summary>
        public string VideoButtonTitle => Parent.HasVideo ? Parent.LocalizedModel.ChangeVideo :
                                                   Parent.LocalizedModel.AddVideo;
    }
}
