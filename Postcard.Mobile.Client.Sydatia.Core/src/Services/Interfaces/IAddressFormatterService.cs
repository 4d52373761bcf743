/*
 * Declares three GetFormattedAddress overloads that each return a string: one for a single
 * recipient, one for a list of recipients and one for a return address.
 * ISydatiaAddressFormatterService adds a fourth.
 */
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Recipients;
using System.Collections.Generic;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.ReturnAddress;

namespace Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;

public interface IAddressFormatterService
{
    string GetFormattedAddress(RecipientItemViewModel recipient);
    string GetFormattedAddress(List<RecipientItemViewModel> recipients);
    string GetFormattedAddress(ReturnAddressViewModel returnAddressViewModel);
}
