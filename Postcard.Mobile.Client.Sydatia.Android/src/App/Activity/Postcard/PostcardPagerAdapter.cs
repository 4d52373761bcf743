/*
 * Supplies the postcard flow's pages to a ViewPager. Both the page count and the step behind each
 * position come from the PostcardViewModel, and each step is mapped to a new fragment of the
 * matching type.
 */
using Android.Runtime;
using AndroidX.Fragment.App;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Postcard
{
    public class PostcardPagerAdapter : FragmentStatePagerAdapter
    {
        #region Constructors

        public PostcardPagerAdapter(FragmentManager fm, PostcardViewModel viewModel) : base(fm)
        {
            ViewModel = viewModel;
        }

        public PostcardPagerAdapter(nint javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        #endregion

        #region Properties

        public PostcardViewModel ViewModel { get; }

        public override int Count { get => ViewModel.StepsCount; }

        #endregion

        #region Methods

        public override AndroidX.Fragment.App.Fragment GetItem(int position)
        {
            // Any step without its own case falls through to the default and shows the video
            // fragment.
            switch (ViewModel.GetChildAt(position).Step)
            {
                case Step.Video:
                    return new PostcardVideoFragment();

                case Step.Layout:
                    return new PostcardLayoutFragment();

                case Step.Photo:
                    // A photo page receives, under the key "position", the index that
                    // GetInnerChildIndex gives for this pager position. The state adapter keeps a
                    // fragment's Arguments bundle when it recreates the fragment, so the index
                    // survives recreation.
                    var bundle = new global::Android.OS.Bundle();
                    bundle.PutInt("position", ViewModel.GetInnerChildIndex(position));
                    return new PostcardPhotoFragment { Arguments = bundle };

                case Step.Customization:
                    return new PostcardCustomizationCardFragment();

                case Step.Verso:
                    return new PostcardVersoFragment();

                case Step.Resend:
                    return new PostcardResendFragment();

                default:
                    return new PostcardVideoFragment();
            }
        }

        #endregion
    }
}
