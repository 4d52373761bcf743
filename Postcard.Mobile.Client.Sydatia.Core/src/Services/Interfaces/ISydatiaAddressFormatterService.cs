/*
 * Extends the shared address formatter so that it can turn a contact list item into one address
 * string.
 */
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Contact;
using Postcard.Mobile.Client.Core.Services.Interfaces;

namespace Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;

public interface ISydatiaAddressFormatterService : IAddressFormatterService
{
    string GetFormattedAddress(ContactItemViewModel contact);
}
