/*
 * Starts the Play in-app review flow once the review-info request completes, using the review
 * manager and activity passed to the constructor.
 */
using Android.App;
using Android.Gms.Tasks;
using Xamarin.Google.Android.Play.Core.Review;

namespace Postcard.Mobile.Client.Sydatia.Android.Listeners;

public class OnCompleteReviewListener : Java.Lang.Object, IOnCompleteListener
{
    public OnCompleteReviewListener(IReviewManager reviewManager, Activity parent)
    {
        ReviewManager = reviewManager;
        Activity = parent;
    }

    private IReviewManager ReviewManager { get; set; }

    private Activity Activity { get; set; }

    public void OnComplete(global::Android.Gms.Tasks.Task task)
    {
        // If the request fails, nothing happens and the user sees no review prompt.
        if (task.IsSuccessful)
        {
            var reviewInfo = (ReviewInfo)task.GetResult(Java.Lang.Class.FromType(typeof(ReviewInfo)));
            ReviewManager.LaunchReviewFlow(Activity, reviewInfo);
        }
    }
}
