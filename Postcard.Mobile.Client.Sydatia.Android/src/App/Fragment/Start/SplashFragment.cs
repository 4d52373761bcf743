/*
 * Shows one splash page with a line of text and an image taken from a SplashInfosItemViewModel.
 * The view model travels as JSON. NewInstance stores it in the fragment's Arguments under
 * KeyViewModel, OnCreateView reads it back before configuring the views, and OnSaveInstanceState
 * writes the current one to the saved state under the same key.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using Postcard.Mobile.Client.Sydatia.Android.App.Components.Fragment;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.SplashInfos;
using Postcard.Mobile.Tools.Extensions;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Fragment.Start;

public class SplashFragment :
    MvcFragmentBase<SplashInfosItemViewModel>
{
    // Attributes
    private TextView? TextViewTextLineOne { get; set; }
    private ImageView? ImageView { get; set; }

    public const string KeyViewModel = "keyViewModel";

    public override global::Android.Views.View? OnCreateView(
        LayoutInflater inflater,
        ViewGroup? container,
        Bundle? savedInstanceState)
    {
        base.OnCreateView(inflater, container, savedInstanceState);
        // Must run before ConfigureView, which reads the text and the image name from ViewModel.
        RetrieveDataFromArguments();
        var view = inflater.Inflate(Resource.Layout.fragment_splash_1, container, false)!;
        TextViewTextLineOne = view.FindViewById<TextView>(Resource.Id.fragment_splash_textviewLine1);
        ImageView = view.FindViewById<ImageView>(Resource.Id.fragment_splash_imageView);

        ConfigureView();

        return view;
    }

    public override void OnDestroyView()
    {
        base.OnDestroyView();
    }

    private void ConfigureView()
    {
        TextViewTextLineOne!.Text = ViewModel.TextLineOne;
        // The image is found by its drawable name in the app's package, and the resulting resource
        // id is applied directly.
        var imageDrawable = Resources!.GetIdentifier(ViewModel.Image, "drawable", Context!.PackageName);
        ImageView!.SetImageResource(imageDrawable);
    }

    private void RetrieveDataFromArguments()
    {
        // Without Arguments, ViewModel keeps whatever value it already had.
        if (Arguments is not null)
        {
            ViewModel = Arguments.GetString(KeyViewModel)!.ToObject<SplashInfosItemViewModel>()!;
        }
    }

    public override void OnSaveInstanceState(Bundle? outState)
    {
        base.OnSaveInstanceState(outState);
        if (outState is not null)
        {
            outState.PutString(KeyViewModel, ViewModel!.ToJson()!);
        }
    }

    protected Bundle? OnRestoreInstanceState(Bundle? savedSate)
    {
        // Reads from the same key; a null bundle or a missing entry sets ViewModel to null.
        ViewModel = savedSate?.GetString(KeyViewModel)?.ToObject<SplashInfosItemViewModel>()!;
        return savedSate;
    }

    public static SplashFragment NewInstance(SplashInfosItemViewModel tutorialItemViewModel)
    {
        var fragment = new SplashFragment();
        var args = new Bundle();
        args.PutString(KeyViewModel, tutorialItemViewModel.ToJson());
        fragment.Arguments = args;
        return fragment;
    }
}
