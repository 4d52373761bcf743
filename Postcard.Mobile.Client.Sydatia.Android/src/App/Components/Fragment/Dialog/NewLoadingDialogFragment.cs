/*
 * Shows a loading message in a ProgressDialog hosted by an AndroidX dialog fragment, and raises
 * Cancel when the dialog is cancelled. NewInstance stores the message and the cancel flag in the
 * fragment arguments, and OnCreateDialog reads them back.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using AndroidX.Fragment.App;
using Quaritro.Xamarin.CrossPlatform;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.IdentityModel.Tokens;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Components.Fragment.Dialog
{
    public class NewLoadingDialogFragment : AndroidX.Fragment.App.DialogFragment
    {
        private GeneralLocalizedModel _localizedModel;
        /// <summary>
        /// Resolved from the service locator on first use and kept afterwards.
        /// </summary>
        protected GeneralLocalizedModel LocalizedModel => _localizedModel ?? (_localizedModel = ServiceLocator.Current.GetService<GeneralLocalizedModel>());


        public event EventHandler Cancel;


        /// <summary>
        /// Unlike fields, arguments are kept when Android recreates the fragment, so both options
        /// survive recreation.
        /// </summary>
        public static NewLoadingDialogFragment NewInstance(string messageKey = "", bool isCancelable = true)
        {
            var dialog = new NewLoadingDialogFragment();
            var bundle = new Bundle();
            bundle.PutString("message", messageKey);
            bundle.PutBoolean("cancelable", isCancelable);
            dialog.Arguments = bundle;
            return dialog;
        }

        public override global::Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var dialog = new ProgressDialog(Context);
            var message = Arguments.GetString("message", string.Empty);
            string loadingMessage = LocalizedModel.Loading;

            // An empty message falls back to the localized loading text. For example,
            // NewInstance() with no message shows LocalizedModel.Loading.
            if (!message.IsNullOrEmpty())
            {
                loadingMessage = message;
            }

            dialog.SetMessage(loadingMessage);
            dialog.SetCancelable(false);
            // The fragment's Cancelable comes from the stored flag, separately from the dialog's
            // own flag set just above.
            Cancelable = Arguments.GetBoolean("cancelable");
            return dialog;
        }

        public override void OnCancel(IDialogInterface dialog)
        {
            base.OnCancel(dialog);
            // Forwards to the overridable hook, which raises Cancel for subscribers.
            OnCancel();
        }

        protected virtual void OnCancel()
        {
            Cancel?.Invoke(this, EventArgs.Empty);
        }
    }
}
