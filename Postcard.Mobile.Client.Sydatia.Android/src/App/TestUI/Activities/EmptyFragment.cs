/*
 * A platform fragment (not the AndroidX one) that does nothing beyond inflating
 * ForgotPasswordLayout as its view.
 */
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Postcard.Mobile.Client.Sydatia.Android.App.TestUI.Activities
{
    public class EmptyFragment : global::Android.App.Fragment
    {
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // attachToRoot is false because the fragment's container adds the returned view
            // itself.
            return inflater.Inflate(Resource.Layout.ForgotPasswordLayout, container, false);
        }
    }
}
