// Stand-in for Google Play's in-app review on this machine (not served): there is no Play Store here, so the review flow shows nothing.
using Android.App;

namespace Xamarin.Google.Android.Play.Core.Review;

public sealed class ReviewInfo : Java.Lang.Object
{
}

public interface IReviewManager
{
    global::Android.Gms.Tasks.Task LaunchReviewFlow(Activity activity, ReviewInfo reviewInfo);
}
