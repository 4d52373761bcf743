/*
 * Turns QR scanner results into view model updates and delegate calls, each run through the
 * dispatcher helper on the UI thread. A result containing the scan service's scheme becomes the
 * video URL and opens the video, while any other result, or a scanner error, sets the localized
 * "Wrong" message and reports it. The delegate is held weakly and its getter is private, so only
 * this class reads it.
 */
using Postcard.Mobile.Client.Core.Delegate.Video;
using Postcard.Mobile.Client.Core.Services;
using Postcard.Mobile.Client.Core.Services.Interfaces;
using Postcard.Mobile.Client.Core.ViewModels.QRCode;
using System;
using System.Threading.Tasks;

namespace Postcard.Mobile.Client.Core.CrossControllers.QRCode
{
    public class QRCodeScanCrossController : BaseCrossController<QrCodeScanViewModel>
    {
        #region Fields

        private WeakReference<IQRCodeScanDelegateCrossController> _weakDelegate;
        #endregion

        #region Properties
        private ILoginService LoginService { get; }
        private IDispatcherHelper DispatcherHelper { get; }
        private IQRCodeScanService QRCodeScanService { get; }

        public IQRCodeScanDelegateCrossController Delegate
        {
            private get
            {
                IQRCodeScanDelegateCrossController result = null;
                _weakDelegate?.TryGetTarget(out result);
                return result;
            }
            set => _weakDelegate = new WeakReference<IQRCodeScanDelegateCrossController>(value);
        }
        #endregion

        #region Constructors

        public QRCodeScanCrossController(ILoginService loginService, IDispatcherHelper dispatcherHelper, IQRCodeScanService qRCodeScanService)
        {
            LoginService = loginService;
            DispatcherHelper = dispatcherHelper;
            QRCodeScanService = qRCodeScanService;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Matching is an ordinal, case-sensitive substring test, so the scheme may appear anywhere
        /// in the scanned text; a null result throws here before anything is dispatched.
        /// </summary>
        public void QRCodeScanResultFound(string result)
        {
            if (result.Contains(QRCodeScanService.Scheme))
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    // ViewModel is read inside the UI callback, so it must be assigned by the time
                    // the callback runs.
                    ViewModel.VideoUrl = result;
                    Delegate?.OpenVideo(result);
                });
            }
            else
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    ViewModel.Error = ViewModel.LocalizedModel.Wrong;
                    Delegate?.ScanError(ViewModel.LocalizedModel.Wrong);
                });
            }
        }

        /// <summary>
        /// The scanner's error text is ignored; the user sees the same message as for an
        /// unrecognized code.
        /// </summary>
        public void QRCodeScanResultError(string result)
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                ViewModel.Error = ViewModel.LocalizedModel.Wrong;
                Delegate?.ScanError(ViewModel.LocalizedModel.Wrong);
            });
        }
        #endregion

        #region Tasks

        /// <summary>
        /// Awaits the login service and returns its answer unchanged.
        /// </summary>
        public async Task<bool> IsUserConnected() => await LoginService.IsLoggedInAsync();
        #endregion
    }
}
