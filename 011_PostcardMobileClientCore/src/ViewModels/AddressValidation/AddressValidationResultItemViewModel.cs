using Quaritro.Sydatia.AddressValidation.Api.Client.BindingModel.Response;
using Newtonsoft.Json;
using Postcard.Mobile.Client.Core.Delegate;
using Postcard.Mobile.Client.Core.Models;
using Postcard.Mobile.Client.Core.ViewModels.City;
using Postcard.Mobile.Client.Core.ViewModels.Country;
using System;
using System.Text;

namespace Postcard.Mobile.Client.Core.ViewModels.AddressValidation
{
    public class AddressValidationResultItemViewModel
    {
        public AddressValidationResultItemViewModel()
        {
        }

        [JsonIgnore]
        public IAddressValidationResultItemViewModelDelegate Delegate { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Street { get; set; }

        public string Number { get; set; }

        public string Box { get; set; }

        public string PostalCode { get; set; }

        public string Company { get; set; }

        public CityItemViewModel City { get; set; }

        public CountryItemViewModel Country { get; set; }

        public string UseButtontTitle => Strings.Localizer.address_validation_use_button_title;

        public string FormattedAddress
        {
            get
            {
                var address = new StringBuilder();

                if (!string.IsNullOrEmpty(Company))
                {
                    address.AppendLine($"{Company}");
                }

                address.Append($"{Street} {Number}");

                if (!string.IsNullOrEmpty(Box))
                {
                    address.AppendLine($" {Strings.Localizer.recipient_address_box} {Box}");
                }
                else
                {
                    address.AppendLine();
                }

                if (City != null)
                {
                    address.AppendLine($"{City.PostalCode} {City.Name}");
                }

                return address.ToString();
            }
        }

        public Tuple<int, int> RangeOf(string searchString)
        {
            var index = FormattedAddress.IndexOf(searchString);
            var length = searchString.Length;
            return new Tuple<int, int>(index, length);
        }

        public void ColorTextForComponent(ErrorItemComponentRef componentRef, ErrorItemErrorSeverity severity)
        {
            var color = severity.Value == ErrorItemErrorSeverity.Warning.Value ? Theme.OrangeWarning : Theme.Red;
            Tuple<int, int> range = null;
            if (componentRef.Value == ErrorItemComponentRef.StreetName.Value)
            {
                range = RangeOf(Street);
            }

            if (componentRef.Value == ErrorItemComponentRef.StreetNumber.Value)
            {
                range = RangeOf(Number);
            }

            if (componentRef.Value == ErrorItemComponentRef.BoxNumber.Value)
            {
                range = RangeOf(Box);
            }

            if (componentRef.Value == ErrorItemComponentRef.MunicipalityName.Value)
            {
                range = RangeOf(City.Name);
            }

            if (componentRef.Value == ErrorItemComponentRef.PostalCode.Value)
            {
                range = RangeOf(City.PostalCode);
            }

            Delegate.OnColorTextInRange(range, color);
        }
    }


}
