/*
 * Exception raised when address validation reports that the entered address is not recognized.
 */
using System;

namespace Postcard.Mobile.Client.Sydatia.Core.Services
{
    public class AddressValidationAddressNotRecignizedException : Exception
    {
        public AddressValidationAddressNotRecignizedException(string message) : base(message)
        {
        }
    }
}
