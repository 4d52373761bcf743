/*
 * Launches the system camera for a photo or video and reports the file location the camera was
 * told to write to. AddPrefilledData stores the target Uri and passes a FileProvider content Uri
 * as the output extra. OnOk then reports that stored Uri without reading the result intent.
 * SaveState and RestoreState keep the Uri across activity recreation, so the host must call them
 * from its state callbacks.
 */
using System;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Provider;
using AndroidX.Core.Content;
using Java.IO;
using Uri = Android.Net.Uri;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Picker
{
    public abstract class CameraPicker : BasePicker<Uri>
    {
        private readonly CaptureAction _captureAction;
        private Uri? _prefilledData;

        protected CameraPicker(
            IComponentWrapper componentWrapper,
            CaptureAction captureAction)
            : base(componentWrapper)
        {
            _captureAction = captureAction;
        }

        public override Intent ProvideIntent()
        {
            // Any CaptureAction other than Image or Video throws ArgumentOutOfRangeException.
            var action = _captureAction switch
            {
                CaptureAction.Image => MediaStore.ActionImageCapture,
                CaptureAction.Video => MediaStore.ActionVideoCapture,
                _ => throw new ArgumentOutOfRangeException()
            };

            return new Intent(action);
        }

        public override void AddPrefilledData(Uri prefilledData, Intent intent)
        {
            _prefilledData = prefilledData;
            // GetUriForFile needs a FileProvider registered under this authority, which is the
            // package name followed by ".fileprovider".
            var providerName = ComponentWrapper.Context.PackageName + ".fileprovider";

            // If there's no app that can handle the intent,
            // ResolveActivity will return null
            if (intent.ResolveActivity(ComponentWrapper.Context.PackageManager) != null)
            {
                var photoFile = new Java.IO.File(prefilledData.Path);

                // Creates an empty file at the Uri's local path when none exists yet.
                if (!photoFile.Exists())
                {
                    photoFile.CreateNewFile();
                }

                var photoUri = FileProvider.GetUriForFile(
                    ComponentWrapper.Context,
                    providerName,
                    photoFile);

                // The write grant lets the camera app write into the content Uri passed as
                // ExtraOutput.
                intent.AddFlags(ActivityFlags.GrantWriteUriPermission);
                intent.PutExtra(MediaStore.ExtraOutput, photoUri);
            }
        }

        public override void OnCanceled(Intent? data)
        {
            OnCanceled();
        }

        public override void OnOk(Intent? data)
        {
            // Reports the Uri stored by AddPrefilledData or RestoreState. It is null if Pick ran
            // without prefilled data and nothing was restored.
            OnPicked(
                new PickerEventArgs<Uri>
                {
                    Data = _prefilledData
                });
        }

        public void SaveState(Bundle outState)
        {
            if (_prefilledData is not null)
            {
                // Stored under the key "prefill", which RestoreState reads back.
                outState.PutString("prefill", _prefilledData.ToString());
            }
        }

        public void RestoreState(Bundle? savedState)
        {
            var prefill = savedState?.GetString("prefill");

            if (prefill is not null)
            {
                _prefilledData = Uri.Parse(prefill);
            }
        }
    }
}
