/*
 * Turns QR scan callbacks into view-model updates and delegate calls. A result that contains the
 * service's Scheme is stored as VideoUrl and passed to the delegate to open. Any other result, and
 * any scan error, sets Error to the localized Wrong text and reports it. All of these updates run
 * on the UI thread through the dispatcher. IsUserConnected passes on the login service's check.
 */
using System;
using System.Threading.Tasks;
using Postcard.Mobile.Client.Sydatia.Core.Delegate.Video;
using Postcard.Mobile.Client.Sydatia.Core.Services;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.QRCode;

namespace Postcard.Mobile.Client.Sydatia.Core.CrossControllers.QRCode
{
    public class QRCodeScanCrossController : BaseCrossController<QrCodeScanViewModel>
    {
        /// <summary>
        /// A weak reference, so the controller does not keep the delegate alive; calls are skipped
        /// once it is gone.
        /// </summary>
        private WeakReference<IQRCodeScanDelegateCrossController> _weakDelegate;
        private ILoginService LoginService { get; }
        private IDispatcherHelper DispatcherHelper { get; }
        private IQRCodeScanService QRCodeScanService { get; }
        public IQRCodeScanDelegateCrossController Delegate
        {
            private get
            {
                IQRCodeScanDelegateCrossController v = null;
                _weakDelegate?.TryGetTarget(out v);
                return v;
            }
            set
            {
                _weakDelegate = new WeakReference<IQRCodeScanDelegateCrossController>(value);
            }
        }

        public QRCodeScanCrossController(ILoginService loginService, IDispatcherHelper dispatcherHelper, IQRCodeScanService qRCodeScanService)
        {
            LoginService = loginService;
            DispatcherHelper = dispatcherHelper;
            QRCodeScanService = qRCodeScanService;
        }

        /// <summary>
        /// A null result would throw here, because Contains is called on it.
        /// </summary>
        public void QRCodeScanResultFound(string result)
        {
            // This is a substring match anywhere in the text, not a prefix check: with a Scheme of
            // "abc:", the result "x abc:1" is accepted.
            if (result.Contains(QRCodeScanService.Scheme))
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    // ViewModel must already be set when the callback runs, since it is
                    // dereferenced without a check.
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
        /// The error text passed in is not used; the user sees the same localized Wrong message as
        /// for an unrecognized code.
        /// </summary>
        public void QRCodeScanResultError(string result)
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                ViewModel.Error = ViewModel.LocalizedModel.Wrong;
                Delegate?.ScanError(ViewModel.LocalizedModel.Wrong);
            });


        }
        public async Task<bool> IsUserConnected()
        {
            return await LoginService.IsLoggedInAsync();
        }
    }
}
