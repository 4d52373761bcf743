/*
 * Displays one home card with a title, a background image looked up by name, and buttons to send a
 * photo or a video card, bound to a HomeCardViewViewModel. OnCreateView inflates the cell, caches
 * its views and sets the localized button labels. OnViewCreated registers bindings only if
 * ViewModel is already set. Title and image updates are moved to the main thread before they touch
 * views. Tapping the card itself and tapping the photo button both run SendPhoto, while the video
 * button runs SendVideo.
 */
using System;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Disposables.Fluent;
using System.Reactive.Linq;
using Android.OS;
using Android.Views;
using Android.Widget;
using DynamicData;
using Postcard.Mobile.Client.Sydatia.Core.Helpers;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Home;
using ReactiveMarbles.ObservableEvents;
using ReactiveUI;
using ReactiveUI.AndroidX;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Fragment.Home;

public class HomeCardFragment : ReactiveFragment<HomeCardViewViewModel>
{
    private TextView? _title;
    private ImageView? _backgroundImageView;
    private Button? _sendPhotoCardButton;
    private Button? _sendVideoCardButton;
    
    public override View? OnCreateView(
        LayoutInflater inflater,
        ViewGroup? container,
        Bundle? savedInstanceState)
    {
        var view = inflater.Inflate(Resource.Layout.cell_home_card, container, false);

        _title = view!.FindViewById<TextView>(Resource.Id.cellHomeCard_textViewTitle);
        _backgroundImageView = view!.FindViewById<ImageView>(Resource.Id.cellHomeCard_imageViewBackground);
        _sendPhotoCardButton = view!.FindViewById<Button>(Resource.Id.cellHomeCard_buttonSendCard);
        _sendVideoCardButton = view!.FindViewById<Button>(Resource.Id.cellHomeCard_buttonSendMovie);
        
        _sendPhotoCardButton!.Text = L.home_send_card_button;
        _sendVideoCardButton!.Text = L.home_send_video_button;

        return view;
    }

    public override void OnViewCreated(View view, Bundle? savedInstanceState)
    {
        base.OnViewCreated(view, savedInstanceState);

        if (ViewModel is not null)
        {
            SetupBindings();
        }
    }

    private void SetupBindings()
    {
        this.WhenActivated(disposeBag =>
        {
            this
                .WhenAnyValue(view => view.ViewModel!.Title)
                .ObserveOn(RxApp.MainThreadScheduler)
                .BindTo(this, view => view._title!.Text)
                .DisposeWith(disposeBag);

            this
                .WhenAnyValue(view => view.ViewModel!.BackgroundImageName)
                .ObserveOn(RxApp.MainThreadScheduler)
                .Subscribe(imageName =>
                {
                    // GetIdentifier maps a drawable name in the app's package to its resource id
                    // and returns 0 when no such drawable exists, for example for an unknown
                    // BackgroundImageName.
                    var imageDrawable = Resources!.GetIdentifier(imageName, "drawable", Context!.PackageName);
                    // A 0 id is skipped, so the image view keeps its current image instead of
                    // being given a resource id that does not exist.
                    if (imageDrawable != default)
                    {
                        _backgroundImageView!.SetImageResource(imageDrawable);
                    }
                })
                .DisposeWith(disposeBag);

            // The whole card is clickable and acts like the photo button, so both routes share
            // SendPhoto and its CanExecute state.
            this.View!.Events().Click
                .ToUnit()
                .InvokeCommand(ViewModel!.SendPhoto)
                .DisposeWith(disposeBag);

            this.BindCommand(ViewModel!, x => x.SendPhoto, view => view._sendPhotoCardButton)
                .DisposeWith(disposeBag);
            
            this.BindCommand(ViewModel!, x => x.SendVideo, view => view._sendVideoCardButton)
                .DisposeWith(disposeBag);
        });
    }
}
