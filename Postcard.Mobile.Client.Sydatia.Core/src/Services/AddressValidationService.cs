/*
 * Validates one contact address through the Sydatia address validation HTTP client and turns the
 * reply into view models for the user to choose from. ValidateAsync builds a nested request from
 * the contact's street, number, box, postal code and city name, sends it, and hands the reply to
 * AddressValidationResultViewModel. That method returns null when the first result reports no
 * errors. It throws AddressValidationAddressNotRecignizedException when any error is
 * NotRecognized. Otherwise it returns two localized sections, the entered address and the proposed
 * addresses, along with the reported errors.
 */
using AutoMapper;
using Quaritro.Sydatia.AddressValidation.Api.Client.BindingModel.Request;
using Quaritro.Sydatia.AddressValidation.Api.Client.BindingModel.Response;
using Quaritro.Sydatia.AddressValidation.Api.Client.Http;
using Postcard.Mobile.Client.Sydatia.Core.Handler.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.AddressValidation;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.AddressValidation;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.City;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Contact;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Postcard.Mobile.Client.Sydatia.Core.Services
{
    public class AddressValidationService : IAddressValidationService
    {
        /// <summary>
        /// HTTP client whose SydatiaAddressValidation endpoint performs the remote validation;
        /// required, the constructor rejects null.
        /// </summary>
        private HttpSydatiaAddressValidationClient Client { get; }
        /// <summary>
        /// AutoMapper instance, used only to turn the contact view model into the "entered address"
        /// item.
        /// </summary>
        private IMapper Mapper { get; }
        /// <summary>
        /// Supplies the section titles and the not-recognized message shown to the user.
        /// </summary>
        private AddressValidationLocalizedModel LocalizedModel { get; }
        public AddressValidationService(HttpSydatiaAddressValidationClient client, IMapper mapper, AddressValidationLocalizedModel localizedModel)
        {
            Client = client ?? throw new ArgumentNullException(nameof(client));
            Mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));
            LocalizedModel = localizedModel ?? throw new ArgumentNullException(nameof(localizedModel));
        }
        /// <summary>
        /// The result is null when the service reported no errors, and the method throws when the
        /// address is not recognized; callers must handle both cases besides a normal result.
        /// </summary>
        public async Task<AddressValidationResultViewModel> ValidateAsync(CreateOrEditContactViewModel addressToValidate, CancellationToken cancellationToken = default)
        {
            ValidateAddressesRequestBaseBindingModel validateAddressesRequestBaseBindingModel = ValidateAddressesRequest(addressToValidate);
            // ConfigureAwait(false) lets the mapping that follows run off the caller's context, so
            // it must not touch UI state directly.
            ValidateAddressesResponseBaseBindingModel response = await Client.SydatiaAddressValidation.ValidateAsync(validateAddressesRequestBaseBindingModel, cancellationToken).ConfigureAwait(false);
            return AddressValidationResultViewModel(response, addressToValidate);
        }
        /// <summary>
        /// Only the reply's first result item is read, which matches the single address that
        /// ValidateAddressesRequest puts in the request.
        /// </summary>
        private AddressValidationResultViewModel AddressValidationResultViewModel(ValidateAddressesResponseBaseBindingModel response, CreateOrEditContactViewModel addressToValidate)
        {
            ValidatedAddressResultItemBindingModel validatedAddressResultItem = response.ValidateAddressesResponse.ValidatedAddressResultList.ValidatedAddressResult[0];
            // A null Errors collection ends the method here with a null result, so no sections are
            // built and the mapper is never called.
            if (validatedAddressResultItem.Errors is null) { return null; }
            // Any NotRecognized error wins over all other errors. It aborts the whole method
            // before any view model is built, even when other error codes come earlier in the
            // list.
            foreach (ErrorItemBindingModel errorItem in validatedAddressResultItem.Errors)
            {
                if (errorItem.ErrorCode == ErrorItemErrorCode.NotRecognized.Value)
                {
                    throw new AddressValidationAddressNotRecignizedException(LocalizedModel.AddressValidationNotRecognizedMessage);
                }
            }

            // The entered address comes from the original contact view model, not from the service
            // reply, so it shows exactly what the user typed.
            AddressValidationResultItemViewModel enteredAddress = Mapper.Map<AddressValidationResultItemViewModel>(addressToValidate);
            List<AddressValidationResultItemViewModel> yourEnteredAddress = new List<AddressValidationResultItemViewModel>(1) { enteredAddress };
            List<AddressValidationResultItemViewModel> proposedAddress = new List<AddressValidationResultItemViewModel>();
            // Each validated candidate becomes one proposal. A missing structured street or
            // municipality part yields empty strings instead of nulls, so the item always has
            // non-null Street, Number, Box, Name and PostalCode.
            foreach (ValidatedAddressItemBindingModel address in validatedAddressResultItem.ValidatedAddressList.ValidatedAddress)
            {
                proposedAddress.Add(new AddressValidationResultItemViewModel
                {
                    Street = address.PostalAddress.StructuredDeliveryPointLocation?.StreetName ?? "",
                    Number = address.PostalAddress.StructuredDeliveryPointLocation?.StreetNumber ?? "",
                    Box = address.PostalAddress.StructuredDeliveryPointLocation?.BoxNumber ?? "",
                    City = new CityItemViewModel
                    {
                        Name = address.PostalAddress.StructuredPostalCodeMunicipality?.MunicipalityName ?? "",
                        PostalCode = address.PostalAddress.StructuredPostalCodeMunicipality?.PostalCode ?? ""
                    }
                });
            }

            // Sections are always in this order: entered address first, then proposals. Errors is
            // copied into a new list, so changes to the result do not alter the reply object.
            AddressValidationResultViewModel result = new AddressValidationResultViewModel
            {
                Sections = new List<AddressValidationResultSectionViewModel>()
                {
                    new AddressValidationResultSectionViewModel(LocalizedModel.EnteredAddress){Items = yourEnteredAddress },
                    new AddressValidationResultSectionViewModel(LocalizedModel.ProposedAddresses){Items = proposedAddress }
                },
                Errors = new List<ErrorItemBindingModel>(validatedAddressResultItem.Errors)
            };

            return result;
        }

        /// <summary>
        /// Wraps exactly one address in the request envelope. Street, Number and Box go to the
        /// structured delivery point, and PostalCode and CityName go to the municipality part, all
        /// passed as they are without trimming or null replacement.
        /// </summary>
        private ValidateAddressesRequestBaseBindingModel ValidateAddressesRequest(CreateOrEditContactViewModel createOrEditContactViewModel)
        {
            return new ValidateAddressesRequestBaseBindingModel
            {
                ValidateAddressesRequest = new ValidateAddressesRequestBindingModel
                {
                    AddressToValidateList = new AddressToValidateListBindingModel()
                    {
                        AddressToValidate = new AddressToValidateBindingModel
                        {
                            PostalAddress = new PostalAddressBindingModel
                            {
                                DeliveryPointLocation = new DeliveryPointLocationBindingModel
                                {
                                    StructuredDeliveryPointLocation = new StructuredDeliveryPointLocationBindingModel
                                    {
                                        StreetName = createOrEditContactViewModel.Street,
                                        StreetNumber = createOrEditContactViewModel.Number,
                                        BoxNumber = createOrEditContactViewModel.Box
                                    }
                                },
                                PostalCodeMunicipality = new PostalCodeMunicipalityBindingModel
                                {
                                    StructuredPostalCodeMunicipality = new StructuredPostalCodeMunicipalityBindingModel
                                    {
                                        PostalCode = createOrEditContactViewModel.PostalCode,
                                        MunicipalityName = createOrEditContactViewModel.CityName
                                    }
                                }
                            }
                        }
                    }
                }
            };
        }
    }
}
