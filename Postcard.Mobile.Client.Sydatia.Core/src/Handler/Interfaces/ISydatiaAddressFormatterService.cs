/*
 * Extends IAddressFormatterService with a fourth GetFormattedAddress overload, one that takes a
 * ContactItemViewModel.
 */
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Contact;

namespace Postcard.Mobile.Client.Sydatia.Core.Handler.Interfaces;

public interface ISydatiaAddressFormatterService : IAddressFormatterService
{
    string GetFormattedAddress(ContactItemViewModel contact);
}
