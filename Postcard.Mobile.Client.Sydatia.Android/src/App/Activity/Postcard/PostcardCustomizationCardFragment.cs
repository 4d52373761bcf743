/*
 * Builds the customization card page of the postcard flow. It inflates a layout with four tappable
 * sections (video, overlay, stickers and text), gives each its localized label, and once activated
 * turns each tap into a command on the view model. The video label also follows the parent's
 * HasVideo state and takes its text from the view model, so the label is refreshed whenever that
 * flag changes.
 */
using Android.OS;
using Android.Views;
using AndroidX.ConstraintLayout.Widget;
using Quaritro.Xamarin.Localize.Abstractions;
using Postcard.Mobile.Client.Sydatia.Core.Helpers;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard;
using Postcard.Mobile.Client.Sydatia.Android.App.Fragment;
using ReactiveMarbles.ObservableEvents;
using ReactiveUI;
using ReactiveUI.AndroidX;
using System.Linq;
using System.Reactive.Disposables.Fluent;
using System.Reactive.Linq;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Postcard
{
    public class PostcardCustomizationCardFragment : ReactiveFragment<PostcardCustomizationCardViewModel>
    {
        #region Views

        private ConstraintLayout _video { get; set; }

        private global::Android.Widget.TextView _videoTextView { get; set; }

        private ConstraintLayout _overlay { get; set; }

        private global::Android.Widget.TextView _overlayTextView { get; set; }

        private ConstraintLayout _sticker { get; set; }

        private global::Android.Widget.TextView _stickerTextView { get; set; }

        private ConstraintLayout _text { get; set; }

        private global::Android.Widget.TextView _textTextView { get; set; }

        #endregion

        #region Fragment Lifecycle

        public override global::Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // attachToRoot is false because the fragment manager adds the returned view to the
            // container itself.
            global::Android.Views.View view = inflater.Inflate(Resource.Layout.fragment_postcard_customization_card, container, false);

            //Views
            _video = view.FindViewById<ConstraintLayout>(Resource.Id.customization_card_video);
            _videoTextView = view.FindViewById<global::Android.Widget.TextView>(Resource.Id.customization_card_video_text);
            _overlay = view.FindViewById<ConstraintLayout>(Resource.Id.customization_card_overlay);
            _overlayTextView = view.FindViewById<global::Android.Widget.TextView>(Resource.Id.customization_card_overlay_text);
            _sticker = view.FindViewById<ConstraintLayout>(Resource.Id.customization_card_stickers);
            _stickerTextView = view.FindViewById<global::Android.Widget.TextView>(Resource.Id.customization_card_stickers_text);
            _text = view.FindViewById<ConstraintLayout>(Resource.Id.customization_card_text);
            _textTextView = view.FindViewById<global::Android.Widget.TextView>(Resource.Id.customization_card_text_text);

            // These labels are set before activation; the binding below later replaces the video
            // label.
            _videoTextView.Text = L.customization_add_video;
            _overlayTextView.Text = L.customization_overlay;
            _stickerTextView.Text = L.customization_stickers;
            _textTextView.Text = L.customization_text;

            //Binding
            this.WhenActivated(disposeBag =>
            {
                // Each click is mapped to Unit because the commands take no parameter. DisposeWith
                // ties the subscription to the activation, so it is dropped when the fragment
                // deactivates and is created again on the next activation.
                _video.Events().Click.ToUnit().InvokeCommand(ViewModel.AddVideoClickCommand).DisposeWith(disposeBag);
                _overlay.Events().Click.ToUnit().InvokeCommand(ViewModel.OverlayClickCommand).DisposeWith(disposeBag);
                _sticker.Events().Click.ToUnit().InvokeCommand(ViewModel.StickersClickCommand).DisposeWith(disposeBag);
                _text.Events().Click.ToUnit().InvokeCommand(ViewModel.TextClickCommand).DisposeWith(disposeBag);

                // The HasVideo value only acts as a trigger, because the selector reads
                // VideoButtonTitle from the view model again. WhenAnyValue emits the current value
                // on subscription, so the label is set as soon as the fragment activates and not
                // only after the first change.
                this.WhenAnyValue(view => view.ViewModel.Parent.HasVideo)
                    .Select(_ => ViewModel.VideoButtonTitle).BindTo(this, view => view._videoTextView.Text)
                    .DisposeWith(disposeBag);
            });

            return view;
        }

        #endregion
    }
}
