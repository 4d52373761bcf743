/*
 * Adapts an AndroidX fragment for the picker classes, mirroring the activity wrapper. The
 * fragment's context is captured once, and the fragment itself is held weakly. Results are
 * therefore routed to the fragment's own result callback, but only while it is still alive.
 */
namespace Postcard.Mobile.Client.Sydatia.Android.App.Picker
{
    using System;
    using global::Android.Content;
    using AndroidX.Fragment.App;

    /// <summary>
    /// Defines the <see cref="FragmentComponentWrapper" />.
    /// </summary>
    public class FragmentComponentWrapper : IComponentWrapper
    {
        #region  Constructors

        public FragmentComponentWrapper(Fragment fragment)
        {
            // This is read only once, so it reflects whether the fragment was attached when the
            // wrapper was built.
            Context = fragment.Context;
            Fragment = new WeakReference<Fragment>(fragment);
        }

        #endregion

        #region  Properties

        public WeakReference<Fragment> Fragment { get; }

        public global::Android.Content.Context Context { get; }

        #endregion

        #region  Methods

        public void StartActivityForResult(Intent intent, int requestCode)
        {
            // A collected fragment means the launch is skipped without any error.
            if (Fragment.TryGetTarget(out var fragment))
            {
                fragment.StartActivityForResult(intent, requestCode);
            }
        }
        #endregion

        #region

        /// <summary>
        /// Each implicit conversion from a Fragment creates a new wrapper.
        /// </summary>
        public static implicit operator FragmentComponentWrapper(Fragment fragment)
        {
            return new FragmentComponentWrapper(fragment);
        }

        #endregion
    }
}
