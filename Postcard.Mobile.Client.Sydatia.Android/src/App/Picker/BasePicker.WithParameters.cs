/*
 * Adds parameter support to activity-based pickers. Pick builds the intent from ProvideIntent and
 * lets subclasses write prefilled data and parameters into it. It then starts the activity under
 * the subclass's request code.
 */
using Android.Content;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Picker
{
    public abstract class BasePicker<TResultData, TParameters>
        : BasePicker<TResultData>, IPicker<TResultData, TParameters>
        where TResultData : class
        where TParameters : class
    {
        protected BasePicker(IComponentWrapper componentWrapper)
            : base(componentWrapper)
        {
        }

        public void Pick(TResultData? prefilledData = null, params TParameters[] parameters)
        {
            var intent = ProvideIntent();
            if (prefilledData is not null)
            {
                AddPrefilledData(prefilledData, intent);
            }

            // Called with no extra arguments, parameters is an empty array rather than null, so
            // AddParametersData still runs. It is skipped only when a null array is passed
            // explicitly.
            if (parameters is not null)
            {
                AddParametersData(intent, parameters);
            }

            StartActivityForResult(intent);
        }

        public virtual void AddParametersData(
            Intent provideIntent,
            params TParameters[] parameters)
        {
        }
    }
}
