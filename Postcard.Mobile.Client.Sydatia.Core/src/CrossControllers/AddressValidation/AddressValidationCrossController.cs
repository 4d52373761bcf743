/*
 * Turns the address validation errors held by the view model into calls on a weakly held platform
 * delegate. ScanFieldsError walks the errors once. For each of five known address fields, it
 * either asks the delegate to alert, when the user left that field empty, or only to mark the
 * field, passing a warning or error severity. It then groups the errors by component and reports
 * one severity per component in a single OnComponentsScanned call, after all the per-field calls.
 */
using Quaritro.Sydatia.AddressValidation.Api.Client.BindingModel.Response;
using Postcard.Mobile.Client.Sydatia.Core.Delegate;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.AddressValidation;
using System.Linq;

namespace Postcard.Mobile.Client.Sydatia.Core.CrossControllers.AddressValidation
{
    public class AddressValidationCrossController : BaseCrossController<AddressValidationViewModel>
    {
        #region Public properties
        private System.WeakReference<IAddressValidationCrossControllerDelegate> _weakDelegate;

        public IAddressValidationCrossControllerDelegate Delegate
        {
            get
            {
                IAddressValidationCrossControllerDelegate result = null;
                _weakDelegate?.TryGetTarget(out result);
                return result;
            }
            set => _weakDelegate = new System.WeakReference<IAddressValidationCrossControllerDelegate>(value);
        }
        #endregion

        public AddressValidationCrossController()
        {

        }
        /// <summary>
        /// ViewModel and its AddressValidationResult must be set before this runs, since both are
        /// read without a null check.
        /// </summary>
        public void ScanFieldsError()
        {
            var items = ViewModel.AddressValidationResult.Errors;
            foreach(var item in items)
            {
                var componentRef = item.ComponentRef;
                // Any severity value other than the warning value, including an unknown one, is
                // treated as an error.
                var severity = item.ErrorSeverity == ErrorItemErrorSeverity.Warning.Value ? ErrorItemErrorSeverity.Warning : ErrorItemErrorSeverity.Error;
                var keyAlert = severity.Value == ErrorItemErrorSeverity.Warning.Value ? L.mp_general_pay_attention : L.mp_general_error;
                // Only the missing-field code gets its own text; every other error code shares the
                // generic field-error text.
                var errorCode = item.ErrorCode == ErrorItemErrorCode.MissingField.Value ? L.address_validation_missing_field : L.address_validation_error_field;
                // Each branch ends with continue, so one error yields at most one delegate call.
                // Errors for other components get no call here but still appear in the summary
                // below.
                if(componentRef == ErrorItemComponentRef.StreetName.Value)
                {
                    // The alert message fills the shared field template with the field label and
                    // the error text; the alert title depends on severity.
                    if (ViewModel.IsStreetEmpty())
                        Delegate.OnComponentRefAlertIssue(keyAlert,string.Format(L.address_validation_field ,L.address_validation_street_field, errorCode), ErrorItemComponentRef.StreetName, severity);
                    else
                        Delegate.OnComponentRefIssue(ErrorItemComponentRef.StreetName, severity);
                    continue;
                }
                if(componentRef == ErrorItemComponentRef.StreetNumber.Value)
                {
                    if (ViewModel.IsNumberEmpty())
                        Delegate.OnComponentRefAlertIssue(keyAlert,string.Format(L.address_validation_field, L.address_validation_number_field, errorCode), ErrorItemComponentRef.StreetNumber, severity);
                    else
                        Delegate.OnComponentRefIssue(ErrorItemComponentRef.StreetNumber, severity);
                    continue;
                }
                if(componentRef == ErrorItemComponentRef.MunicipalityName.Value)
                {
                    if (ViewModel.IsCityNameEmpty())
                        Delegate.OnComponentRefAlertIssue(keyAlert, string.Format(L.address_validation_field, L.address_validation_city_field, errorCode), ErrorItemComponentRef.MunicipalityName, severity);
                    else
                        Delegate.OnComponentRefIssue(ErrorItemComponentRef.MunicipalityName, severity);
                    continue;
                }
                if(componentRef == ErrorItemComponentRef.PostalCode.Value)
                {
                    if (ViewModel.IsPostalCodeEmpty())
                        Delegate.OnComponentRefAlertIssue(keyAlert, string.Format(L.address_validation_field, L.address_validation_postalcode_field, errorCode), ErrorItemComponentRef.PostalCode, severity);
                    else
                        Delegate.OnComponentRefIssue(ErrorItemComponentRef.PostalCode, severity);
                    continue;
                }
                if(componentRef == ErrorItemComponentRef.BoxNumber.Value)
                {
                    if (ViewModel.IsBoxNumberEmpty())
                        Delegate.OnComponentRefAlertIssue(keyAlert, string.Format(L.address_validation_field, L.address_validation_box_field, errorCode), ErrorItemComponentRef.BoxNumber, severity);
                    else
                        Delegate.OnComponentRefIssue(ErrorItemComponentRef.BoxNumber, severity);
                    continue;
                }
            }

            // Each component gets the severity of its first non-warning error, or else of its
            // first error. For example, a street name with a warning and then an error maps to the
            // error's value, while one with only warnings maps to the warning value. No errors
            // give an empty dictionary, which is still sent.
            var components = items.GroupBy(component => component.ComponentRef).ToDictionary(group => group.Key, group => (group.FirstOrDefault(component => component.ErrorSeverity != ErrorItemErrorSeverity.Warning.Value) ?? group.First()).ErrorSeverity);
            Delegate.OnComponentsScanned(components);
        }
    }
}
