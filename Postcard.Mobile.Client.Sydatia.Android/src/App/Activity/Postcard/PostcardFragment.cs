/*
 * Serves as the base for postcard step fragments, giving them the hosting PostcardActivity and an
 * overridable hook for activity results.
 */
using Android.Content;
using ReactiveUI.AndroidX;
using Java.Lang;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Postcard
{
    public class PostcardFragment<TViewModel> : ReactiveFragment<TViewModel> where TViewModel : class
    {
        #region Properties

        protected PostcardActivity PostCardActivity { get; private set; }

        #endregion

        #region Fragment LifeCycle

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);

            // The as-cast leaves PostCardActivity null when the fragment is attached to any other
            // context.
            PostCardActivity = context as PostcardActivity;
        }

        #endregion

        #region Methods

        public virtual async void ActivityResultReceived(Java.Lang.Object result)
        {
        }

        #endregion
    }
}
