/*
 * Adapts an AndroidX activity-result callback to a PostcardFragment: every result the launcher
 * delivers is forwarded unchanged to the fragment's ActivityResultReceived. Deriving from
 * Java.Lang.Object lets the callback be handed to the Java side.
 */
using System;
using AndroidX.Activity.Result;
using Java.Lang;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Postcard.Gallery
{
    public class PickMediaCallBack<TFragment, TFragmentViewModel>: Java.Lang.Object, IActivityResultCallback
        where TFragment : PostcardFragment<TFragmentViewModel>
        where TFragmentViewModel : class
    {
        public int RequestCode { get; set; }

        private TFragment Fragment { get; }
        
        public PickMediaCallBack(TFragment fragment)
        {
            // A null fragment is rejected at construction, so OnActivityResult can forward without
            // a check.
            if (fragment == null) 
                throw new ArgumentNullException(nameof(fragment));

            Fragment = fragment;
        }
        
        public void OnActivityResult(Java.Lang.Object result)
        {
            Fragment.ActivityResultReceived(result);
        }
    }
}
