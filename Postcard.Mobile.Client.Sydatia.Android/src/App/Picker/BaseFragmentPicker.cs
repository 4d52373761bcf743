/*
 * Base for pickers that show a fragment instead of starting an activity. Subclasses implement the
 * two-argument Pick using the FragmentManager given at construction. Results reach callers through
 * the Picked and Canceled events inherited from Picker.
 */
using Android.Content;
using AndroidX.Fragment.App;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Picker
{
    public abstract class BaseFragmentPicker<TData, TParameters> : Picker<TData>
        where TData : class
        where TParameters : class
    {
        protected readonly FragmentManager FragmentManager;

        protected BaseFragmentPicker(FragmentManager fragmentManager)
        {
            FragmentManager = fragmentManager;
        }

        public AndroidX.Fragment.App.Fragment? Fragment { get; set; }

        public override void Pick(TData? prefilledData = null)
        {
            // A null array is passed here, not an empty one, so overrides must accept parameters
            // being null.
            Pick(prefilledData, null);
        }

        public abstract void Pick(TData? prefilledData = null, params TParameters[]? parameters);

        public virtual void AddParametersData(
            Intent provideIntent,
            params TParameters[] parameters)
        {
        }
    }
}
