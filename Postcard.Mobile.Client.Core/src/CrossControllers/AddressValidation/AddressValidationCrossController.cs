/*
 * Turns the address-validation errors held by the view model into per-field feedback for a weakly
 * held delegate. ScanFieldsError maps each error's severity and code to localized texts. For the
 * five known address fields it raises an alert with a message when the view model reports that
 * field empty, and otherwise only flags the field. After all per-field callbacks it sends one
 * summary that maps each component reference to a single severity. The scan needs a live delegate
 * and a non-null validation result with an error list.
 */
using System.Collections.Generic;
using System.Linq;
using Quaritro.Sydatia.AddressValidation.Api.Client.BindingModel.Response;
using Postcard.Mobile.Client.Core.Delegate;
using Postcard.Mobile.Client.Core.Services;
using Postcard.Mobile.Client.Core.ViewModels.AddressValidation;
using Postcard.Mobile.Client.Localization;
using System;
using Postcard.Mobile.Client.Core.Services.Interfaces;

namespace Postcard.Mobile.Client.Core.CrossControllers.AddressValidation
{
    public class AddressValidationCrossController : BaseCrossController<AddressValidationViewModel>
    {
        /// <summary>
        /// A weak reference, so this controller does not keep its delegate alive; once the target
        /// is collected the getter returns null.
        /// </summary>
        private WeakReference<IAddressValidationCrossControllerDelegate> _weakDelegate;

        #region Delegates properties

        public IAddressValidationCrossControllerDelegate Delegate
        {
            get
            {
                IAddressValidationCrossControllerDelegate result = null;
                // If no delegate was ever set, or its target has been collected, result stays
                // null.
                _weakDelegate?.TryGetTarget(out result);
                return result;
            }
            set
            {
                _weakDelegate = new WeakReference<IAddressValidationCrossControllerDelegate>(value);
            }
        }

        #endregion

        /// <summary>
        /// Errors whose component reference matches none of the five handled fields get no
        /// per-field callback, but they still appear in the final summary dictionary.
        /// </summary>
        public void ScanFieldsError()
        {
            List<ErrorItemBindingModel> errors = ViewModel.AddressValidationResult.Errors;

            foreach (ErrorItemBindingModel component in errors)
            {
                var componentRef = component.ComponentRef;
                // Any severity string other than the warning value is treated as an error, so an
                // unknown severity becomes an error rather than being dropped.
                ErrorItemErrorSeverity severity = component.ErrorSeverity == ErrorItemErrorSeverity.Warning.Value ? ErrorItemErrorSeverity.Warning : ErrorItemErrorSeverity.Error;
                // This becomes the alert title: a warning gives the pay-attention text and every
                // other severity gives the general error text.
                var errorSeverity = severity.Value == ErrorItemErrorSeverity.Warning.Value ? L.mp_general_pay_attention : L.mp_general_error;
                // Only the missing-field code gets the missing-field wording; every other code
                // uses the generic field-error wording.
                var errorType = component.ErrorCode == ErrorItemErrorCode.MissingField.Value ? L.address_validation_missing_field : L.address_validation_error_field;
                
                if (componentRef == ErrorItemComponentRef.StreetName.Value)
                {
                    // An empty field triggers an alert with a formatted message; a filled field is
                    // only highlighted with its severity.
                    if (ViewModel.IsStreetEmpty())
                    {
                        // L.address_validation_field is used as a format string that takes the
                        // field label first and the error-type text second.
                        Delegate.OnComponentRefAlertIssue(errorSeverity, string.Format(L.address_validation_field, L.address_validation_street_field, errorType), ErrorItemComponentRef.StreetName, severity);
                    }
                    else
                    {
                        Delegate.OnComponentRefIssue(ErrorItemComponentRef.StreetName, severity);
                    }
                }

                else if (componentRef == ErrorItemComponentRef.StreetNumber.Value)
                {
                    if (ViewModel.IsNumberEmpty())
                    {
                        Delegate.OnComponentRefAlertIssue(errorSeverity, string.Format(L.address_validation_field, L.address_validation_number_field, errorType), ErrorItemComponentRef.StreetNumber, severity);
                    }
                    else
                    {
                        Delegate.OnComponentRefIssue(ErrorItemComponentRef.StreetNumber, severity);

                    }
                }

                else if (componentRef == ErrorItemComponentRef.MunicipalityName.Value)
                {
                    if (ViewModel.IsCityNameEmpty())
                    {
                        Delegate.OnComponentRefAlertIssue(errorSeverity, string.Format(L.address_validation_field, L.address_validation_city_field, errorType), ErrorItemComponentRef.MunicipalityName, severity);
                    }
                    else
                    {
                        Delegate.OnComponentRefIssue(ErrorItemComponentRef.MunicipalityName, severity);

                    }
                }

                else if (componentRef == ErrorItemComponentRef.PostalCode.Value)
                {
                    if (ViewModel.IsPostalCodeEmpty())
                    {
                        Delegate.OnComponentRefAlertIssue(errorSeverity, string.Format(L.address_validation_field, L.address_validation_postalcode_field, errorType), ErrorItemComponentRef.PostalCode, severity);
                    }
                    else
                    {
                        Delegate.OnComponentRefIssue(ErrorItemComponentRef.PostalCode, severity);
                    }
                }

                else if (componentRef == ErrorItemComponentRef.BoxNumber.Value)
                {
                    if (ViewModel.IsBoxNumberEmpty())
                    {
                        Delegate.OnComponentRefAlertIssue(errorSeverity, string.Format(L.address_validation_field, L.address_validation_box_field, errorType), ErrorItemComponentRef.BoxNumber, severity);
                    }
                    else
                    {
                        Delegate.OnComponentRefIssue(ErrorItemComponentRef.BoxNumber, severity);
                    }
                }
            }

            // Keeps one severity per component: OrderBy on the boolean puts false (non-warnings)
            // first, so an error beats a warning. For example, a PostalCode with [Warning, Error]
            // maps to Error. A group is never empty, so First always finds an item.
            var dictionary = errors.GroupBy(component => component.ComponentRef).ToDictionary(
            group => group.Key,
            group => group.OrderBy(component => component.ErrorSeverity == ErrorItemErrorSeverity.Warning.Value).First().ErrorSeverity
            );

            // Called once, after every per-field callback, with one entry for each distinct
            // component reference in the errors.
            Delegate.OnComponentsScanned(dictionary);
        }
    }
}
