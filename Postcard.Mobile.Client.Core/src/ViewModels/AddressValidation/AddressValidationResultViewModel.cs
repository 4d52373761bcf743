/*
 * Holds a validation outcome as titled sections of result items, together with the error entries
 * from the address validation API's response model.
 */
using System.Collections.Generic;
using Quaritro.Sydatia.AddressValidation.Api.Client.BindingModel.Response;

namespace Postcard.Mobile.Client.Core.ViewModels.AddressValidation
{
    public class AddressValidationResultViewModel
    {
        public AddressValidationResultViewModel()
        {
        }

        public List<AddressValidationResultSectionViewModel> Sections { get; set; }
        public List<ErrorItemBindingModel> Errors { get; set; }
    }
}
