/*
 * Reports address validation results to the platform in three forms: an issue on one address
 * component with its severity, the same issue with an alert title and message, or the scanned
 * components as a string dictionary.
 */
using System.Collections.Generic;
using Quaritro.Sydatia.AddressValidation.Api.Client.BindingModel.Response;

namespace Postcard.Mobile.Client.Sydatia.Core.Delegate
{
    public interface IAddressValidationCrossControllerDelegate
    {
        void OnComponentRefIssue(ErrorItemComponentRef componentRef, ErrorItemErrorSeverity severity);

        void OnComponentRefAlertIssue(string title, string message, ErrorItemComponentRef componentRef, ErrorItemErrorSeverity severity);

        void OnComponentsScanned(Dictionary<string, string> components);
    }
}
