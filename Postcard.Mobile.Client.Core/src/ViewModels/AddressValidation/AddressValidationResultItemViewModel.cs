/*
 * Holds one address candidate from address validation and renders it as multi-line text. It also
 * tells a delegate which character range to color for a component that validation flagged.
 * FormattedAddress is rebuilt on every read, and the range helpers search that same string, so the
 * offsets match what the view shows.
 */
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

        /// <summary>
        /// The text has an optional company line, then "Street Number" with the localized box label
        /// and box on the same line when present, then "PostalCode Name" when City is set. Each
        /// line ends with Environment.NewLine. For example, company Acme, Street Main, Number 12
        /// and no box give "Acme", "Main 12", then the city line.
        /// </summary>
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

        /// <summary>
        /// Returns the start and length of the first occurrence; the start is -1 when the text is
        /// not found.
        /// </summary>
        public Tuple<int, int> RangeOf(string searchString)
        {
            var index = FormattedAddress.IndexOf(searchString);
            var length = searchString.Length;
            return new Tuple<int, int>(index, length);
        }

        /// <summary>
        /// Gives the offset where the street line begins: 0 without a company, otherwise the
        /// company length plus the newline. Company Acme with a one-character newline gives 5.
        /// </summary>
        private int StreetLineStart()
        {
            return string.IsNullOrEmpty(Company) ? 0 : Company.Length + Environment.NewLine.Length;
        }

        private Tuple<int, int> RangeFrom(string searchString, int startIndex)
        {
            var index = FormattedAddress.IndexOf(searchString, startIndex);
            return new Tuple<int, int>(index, searchString.Length);
        }

        /// <summary>
        /// Each matching branch overwrites range, so at most one component is colored per call.
        /// When the component's value is null or no branch matches, range stays null and is still
        /// passed to Delegate, which must be set.
        /// </summary>
        public void ColorTextForComponent(ErrorItemComponentRef componentRef, ErrorItemErrorSeverity severity)
        {
            // Warning severity is colored orange, and every other severity red.
            var color = severity.Value == ErrorItemErrorSeverity.Warning.Value ? Theme.OrangeWarning : Theme.Red;
            Tuple<int, int> range = null;
            if (componentRef.Value == ErrorItemComponentRef.StreetName.Value && Street != null)
            {
                range = RangeOf(Street);
            }

            if (componentRef.Value == ErrorItemComponentRef.StreetNumber.Value && Number != null)
            {
                // The search starts past "Street " on the street line, so a number that also
                // appears in the company or street name is not picked. With a line start of 5 and
                // Street Main, the search begins at 10.
                range = RangeFrom(Number, StreetLineStart() + $"{Street} ".Length);
            }

            if (componentRef.Value == ErrorItemComponentRef.BoxNumber.Value && Box != null)
            {
                range = RangeFrom(Box, StreetLineStart() + $"{Street} {Number}".Length);
            }

            if (componentRef.Value == ErrorItemComponentRef.MunicipalityName.Value && City?.Name != null)
            {
                range = RangeOf(City.Name);
            }

            if (componentRef.Value == ErrorItemComponentRef.PostalCode.Value && City?.PostalCode != null)
            {
                range = RangeOf(City.PostalCode);
            }

            Delegate.OnColorTextInRange(range, color);
        }
    }


}
