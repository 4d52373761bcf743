/*
 * Adapts an Android activity for the picker classes. The wrapper keeps the application context
 * strongly but holds the activity only through a weak reference. If the activity has been
 * collected, a launch request is quietly dropped.
 */
namespace Postcard.Mobile.Client.Sydatia.Android.App.Picker
{
    using System;
    using global::Android.App;
    using global::Android.Content;

    /// <summary>
    /// Defines the <see cref="ActivityComponentWrapper" />.
    /// </summary>
    public class ActivityComponentWrapper : IComponentWrapper
    {
        #region  Constructors

        public ActivityComponentWrapper(Activity activity)
        {
            // The application context outlives the activity, so keeping it strongly does not keep
            // the activity in memory.
            Context = activity.ApplicationContext;
            Activity = new WeakReference<Activity>(activity);
        }

        #endregion

        #region  Properties

        public WeakReference<Activity> Activity { get; }

        public Context Context { get; }

        #endregion

        #region  Methods

        public void StartActivityForResult(Intent intent, int requestCode)
        {
            // Once the activity has been collected, the request is skipped without error or
            // exception.
            if (Activity.TryGetTarget(out var activity))
            {
                activity.StartActivityForResult(intent, requestCode);
            }
        }

        #endregion

        #region

        /// <summary>
        /// Lets an Activity be passed where this wrapper is expected; each conversion creates a new
        /// wrapper with its own weak reference.
        /// </summary>
        public static implicit operator ActivityComponentWrapper(Activity activity)
        {
            return new ActivityComponentWrapper(activity);
        }
        #endregion
    }
}
