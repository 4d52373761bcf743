/*
 * Groups address validation result items under a title, which the constructor stores in upper
 * case.
 */
using System.Collections.Generic;

namespace Postcard.Mobile.Client.Core.ViewModels.AddressValidation
{
    public class AddressValidationResultSectionViewModel
    {
        public AddressValidationResultSectionViewModel(string title)
        {
            // ToUpper follows the current culture, and the title must not be null.
            Title = title.ToUpper();
        }

        public string Title { get; set; }
        
        public List<AddressValidationResultItemViewModel> Items { get; set; }
    }
}
