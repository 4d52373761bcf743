/*
 * Address validation callbacks: an issue with one address component at a given severity, the same
 * issue with a titled alert message, and a dictionary of scanned components keyed by string.
 */
using System.Collections.Generic;
using Quaritro.Sydatia.AddressValidation.Api.Client.BindingModel.Response;
using Postcard.Mobile.Client.Core.CrossControllers.Webview;
using Postcard.Mobile.Client.Core.Models;

namespace Postcard.Mobile.Client.Core.Delegate
{
    public interface IAddressValidationCrossControllerDelegate
    {
        void OnComponentRefIssue(ErrorItemComponentRef componentRef, ErrorItemErrorSeverity severity);
        void OnComponentRefAlertIssue(string title, string message, ErrorItemComponentRef componentRef, ErrorItemErrorSeverity severity);
        void OnComponentsScanned(Dictionary<string, string> components);
    }
}
