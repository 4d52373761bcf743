/*
 * Bridges an AndroidX activity-result callback to a photo fragment: each result, possibly null,
 * goes unchanged to the fragment's ActivityResultReceived. It derives from Java.Lang.Object so it
 * can be handed to Java APIs.
 */
using System;
using AndroidX.Activity.Result;
using Java.Lang;
using Postcard.Mobile.Client.Sydatia.Android.App.Components.Activity;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Postcard.Gallery
{
    public class PickMediaCallBack<TFragment> : Java.Lang.Object, IActivityResultCallback where TFragment : PostcardPhotoFragment
    {
        public PickMediaCallBack(TFragment fragment)
        {
            // A null fragment is rejected at construction, so OnActivityResult never dereferences
            // null.
            ArgumentNullException.ThrowIfNull(fragment);
            Fragment = fragment;
        }

        /// <summary>
        /// The RequestCode can be set, but this class never reads it.
        /// </summary>
        public int RequestCode { get; set; }

        private TFragment Fragment { get; }

        public void OnActivityResult(Java.Lang.Object? result) => Fragment.ActivityResultReceived(result);
    }
}
