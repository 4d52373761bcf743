/*
 * Drives a camera-permission screen: one command checks the camera permission, asks the user only
 * when it is not already granted, and stores the outcome in reactive flags a view can bind to,
 * while another command toggles the tutorial flag.
 */
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.QRCodeScan;
using global::ReactiveUI;
using global::ReactiveUI.Fody.Helpers;
using Microsoft.Maui.ApplicationModel;
using System;
using System.Reactive;
using System.Threading.Tasks;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.QRCode
{
    public class QrCodeScanViewModel : BaseRxViewModelLocalized<QRCodeScanLocalizedModel>
    {
        [Reactive] 
        public bool ShowTuto { get; set; }

        [Reactive] 
        public bool HasCameraPermission { get; set; }

        [Reactive] 
        public bool ShowRequestPermissionRationale { get; set; }

        [Reactive] 
        public bool PermissionAsked { get; set; }

        public string VideoUrl { get; set; }

        public string Error { get; set; }

        public bool HasVideoUrl => !string.IsNullOrEmpty(VideoUrl);

        /// <summary>
        /// Being an expression-bodied property, each read creates a new command instance.
        /// </summary>
        public ReactiveCommand<Unit, Unit> HelpClickCommand => ReactiveCommand.Create(() => 
        { 
            ShowTuto = !ShowTuto; 
        });

        public ReactiveCommand<Unit, Unit> CheckPermissionCommand => ReactiveCommand.CreateFromTask(CheckCameraPermissionAsync);

        private async Task CheckCameraPermissionAsync()
        {
            try
            {
                var status = await Permissions.CheckStatusAsync<Permissions.Camera>();

                // The system prompt is shown only when the checked status is not Granted, and the
                // request's result then replaces the checked one.
                if (status != PermissionStatus.Granted)
                {
                    status = await Permissions.RequestAsync<Permissions.Camera>();
                }

                // An Unknown result leaves HasCameraPermission as it was, while any other status
                // that is not Granted sets it to false.
                if (status == PermissionStatus.Granted)
                {
                    HasCameraPermission = true;
                }
                else if (status != PermissionStatus.Unknown)
                {
                    HasCameraPermission = false;
                }

                // Set only when the check finishes without throwing, so the view can tell a
                // finished check from one not yet run.
                PermissionAsked = true;
            }
            catch (FeatureNotSupportedException)
            {
                // Feature-not-supported, feature-not-enabled and permission errors are rethrown to
                // the command, while any other exception is swallowed below, leaving both flags
                // unchanged.
                throw;
            }
            catch (FeatureNotEnabledException)
            {
                throw;
            }
            catch (PermissionException)
            {
                throw;
            }
            catch (Exception)
            {
            }
        }
    }
}
