/*
 * Base for pickers that start an activity and wait for its result. Pick builds an intent,
 * optionally fills it with prefilled data and launches it through the component wrapper under
 * ProvideRequestCode. The host must forward its activity results to OnActivityResult. That method
 * uses the same request code to recognise its own result and dispatches to OnOk or OnCanceled.
 */
using Android.App;
using Android.Content;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Picker
{
    public abstract class BasePicker<TData> : Picker<TData>, IComponentPicker<TData>
        where TData : class
    {
        protected BasePicker(IComponentWrapper componentWrapper)
        {
            ComponentWrapper = componentWrapper;
        }

        public IComponentWrapper ComponentWrapper { get; set; }

        public override void Pick(TData? prefilledData = null)
        {
            var intent = ProvideIntent();
            if (prefilledData is not null)
            {
                AddPrefilledData(prefilledData, intent);
            }

            StartActivityForResult(intent);
        }

        public abstract Intent ProvideIntent();

        public virtual void AddPrefilledData(
            TData prefilledData,
            Intent intent)
        {
        }

        public bool OnActivityResult(int requestCode, Result resultCode, Intent? data)
        {
            // Returning false for other codes lets the host offer the result to other pickers. The
            // code must equal the one passed in StartActivityForResult.
            if (requestCode != ProvideRequestCode())
            {
                return false;
            }

            switch (resultCode)
            {
                case Result.Ok:
                    OnOk(data);
                    break;
                case Result.Canceled:
                    OnCanceled(data);
                    break;
                // Any result code other than Ok, including custom ones, is handled as a
                // cancellation.
                default:
                    OnCanceled(data);
                    break;
            }

            return true;
        }

        public abstract int ProvideRequestCode();

        public abstract void OnCanceled(Intent? data);

        public abstract void OnOk(Intent? data);

        protected void StartActivityForResult(Intent intent)
        {
            ComponentWrapper.StartActivityForResult(intent, ProvideRequestCode());
        }
    }
}
