/*
 * Holds one address suggested by address validation, renders it as multi-line text, and maps a
 * flagged address component to a character range in that text for coloring. FormattedAddress lays
 * out an optional company line, a street line with an optional box, and a postal-code-and-city
 * line. ColorTextForComponent rebuilds each component's start offset from that same layout and
 * hands the range and a warning or error color to the delegate.
 */
using System;
using Quaritro.Sydatia.AddressValidation.Api.Client.BindingModel.Response;
using Postcard.Mobile.Client.Sydatia.Core.Delegate;
using Postcard.Mobile.Client.Sydatia.Core.Models;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.City;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Country;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.AddressValidation
{
    public class AddressValidationResultItemViewModel
    {
        public AddressValidationResultItemViewModel()
        {
        }

        /// <summary>
        /// Kept out of Newtonsoft JSON serialization.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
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
        
        public string UseButtontTitle => L.address_validation_use_button_title;
        /// <summary>
        /// Country is not rendered. For example, Street "Main", Number "5", no company, no box and
        /// City 1000 "X" give "Main 5", newline, "1000 X", newline, where each newline is
        /// Environment.NewLine.
        /// </summary>
        public string FormattedAddress
        {
            get
            {
                var sb = new System.Text.StringBuilder();

                if (!string.IsNullOrEmpty(Company))
                {
                    sb.AppendLine($"{Company}");
                }
                sb.Append($"{Street} {Number}");
                if (!string.IsNullOrEmpty(Box))
                {
                    sb.AppendLine($" {L.recipient_address_box} {Box}");
                }
                else
                {
                    sb.AppendLine();
                }

                if (City is not null)
                {
                    sb.AppendLine($"{City.PostalCode} {City.Name}");
                }


                return sb.ToString();
            }
        }

        /// <summary>
        /// IndexOf is culture-sensitive and returns -1 when there is no match, while the length is
        /// still that of searchString.
        /// </summary>
        public Tuple<int, int> RangeOf(string searchString)
        {
            var start = FormattedAddress.IndexOf(searchString);
            int length = searchString.Length;

            return new Tuple<int, int>(start, length);
            
        }

        /// <summary>
        /// Searching from a computed offset stops a value from matching an earlier occurrence. With
        /// Street "5th Avenue" and Number "5", the search for "5" starts at 11, not at 0.
        /// </summary>
        private Tuple<int, int> RangeOf(string searchString, int startIndex)
        {
            var start = FormattedAddress.IndexOf(searchString, startIndex);
            return new Tuple<int, int>(start, searchString.Length);
        }

        public void ColorTextForComponent(ErrorItemComponentRef componentRef, ErrorItemErrorSeverity severity)
        {
            // Warning gives orange, and every other severity gives red.
            int color = severity.Value == ErrorItemErrorSeverity.Warning.Value ? Theme.OrangeWarning : Theme.Red;
            Tuple<int, int> range = null;
            // Offsets must follow FormattedAddress. With no company, Street "Main", Number "5", no
            // box and a one-character newline, streetStart is 0, numberStart is 5, and cityStart
            // is 5 + 1 + 1 = 7, the length of "Main 5" plus the newline.
            int streetStart = string.IsNullOrEmpty(Company) ? 0 : $"{Company}{Environment.NewLine}".Length;
            int numberStart = streetStart + $"{Street} ".Length;
            int boxStart = numberStart + $"{Number} {L.recipient_address_box} ".Length;
            int cityStart = numberStart + $"{Number}".Length + (string.IsNullOrEmpty(Box) ? 0 : $" {L.recipient_address_box} {Box}".Length) + Environment.NewLine.Length;

            // The checks are independent. A component matching none of them leaves range null, and
            // null is passed to the delegate.
            if (componentRef.Value == ErrorItemComponentRef.StreetName.Value)
            {
                range = RangeOf(Street, streetStart);
            }
            if (componentRef.Value == ErrorItemComponentRef.StreetNumber.Value)
            {
                range = RangeOf(Number, numberStart);
            }

            if (componentRef.Value == ErrorItemComponentRef.BoxNumber.Value)
            {
                range = RangeOf(Box, boxStart);
            }

            // The municipality and postal-code cases need City to be non-null.
            if (componentRef.Value == ErrorItemComponentRef.MunicipalityName.Value)
            {
                range = RangeOf(City.Name, cityStart + $"{City.PostalCode} ".Length);
            }

            if (componentRef.Value == ErrorItemComponentRef.PostalCode.Value)
            {
                range = RangeOf(City.PostalCode, cityStart);
            }

            // Delegate must be set, or this call throws NullReferenceException.
            Delegate.OnColorTextInRange(range, color);
        }
    }
}
