/*
 * Builds multi-line display strings for postal addresses from recipient, contact and
 * return-address view models. The label for the box, the suffix for extra recipients and the
 * missing-address text all come from localized models. The list overload shows only the first
 * recipient's name and address, gets that address from the single-recipient overload, and adds a
 * line counting the rest. The recipient and contact overloads share one layout: optional company,
 * street with optional box, postal code and city, optional state, then country with no trailing
 * newline. The return-address overload builds its whole string in one interpolation with literal
 * "\n" separators.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Quaritro.Xamarin.CrossPlatform;
using Microsoft.Extensions.DependencyInjection;
using Postcard.Mobile.Client.Sydatia.Core.Handler.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Postcard;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Contact;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.ReturnAddress;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Recipients;

namespace Postcard.Mobile.Client.Sydatia.Core.Services;

public class AddressFormattedService : ISydatiaAddressFormatterService, IAddressFormatterService
{
    /// <summary>
    /// Resolved from the service locator when the instance is created, so the locator must be
    /// configured before this service is constructed.
    /// </summary>
    private PostcardLocalizedModel LocalizedModel { get; } = ServiceLocator.Current.GetService<PostcardLocalizedModel>();

    public string GetFormattedAddress(List<RecipientItemViewModel> recipients)
    {
        // A null list and an empty list both leave this null, and both give an empty string.
        RecipientItemViewModel firstRecipient = recipients?.FirstOrDefault();
        if (firstRecipient == null)
        {
            return String.Empty;
        }

        StringBuilder sb = new StringBuilder();

        sb.AppendLine($"{firstRecipient.FirstNameLastName}");

        string address = GetFormattedAddress(firstRecipient);

        sb.AppendLine(address);

        // With three recipients this adds the line "+ 2" followed by the localized word for
        // others.
        if (recipients.Count > 1)
        {
            sb.AppendLine($"+ {recipients.Count - 1} {this.LocalizedModel.Others}");
        }

        return sb.ToString();
    }

    public string GetFormattedAddress(RecipientItemViewModel recipient)
    {
        StringBuilder sb = new StringBuilder();

        if (!string.IsNullOrEmpty(recipient.Company))
        {
            sb.AppendLine($"{recipient.Company}");
        }

        // The street and the box share one line; without a box, the bare AppendLine still ends the
        // street line.
        sb.Append($"{recipient.StreetNumber}");
        if (!String.IsNullOrEmpty(recipient.Box))
        {
            sb.AppendLine($" {this.LocalizedModel.Box} {recipient.Box}");
        }
        else
        {
            sb.AppendLine();
        }

        sb.AppendLine($"{recipient.PostalCodeCity}");

        if (!String.IsNullOrEmpty(recipient.State ?? ""))
        {
            sb.AppendLine(recipient.State);
        }

        // No newline follows the country, so the caller decides the separator; the list overload
        // adds one through AppendLine.
        sb.Append(recipient.CountryName);

        return sb.ToString();
    }

    public string GetFormattedAddress(ContactItemViewModel contact)
    {
        StringBuilder sb = new StringBuilder();

        if (!String.IsNullOrEmpty(contact.Company))
        {
            sb.AppendLine($"{contact.Company}");
        }

        sb.Append($"{contact.StreetNumber}");
        if (!String.IsNullOrEmpty(contact.Box))
        {
            sb.AppendLine($" {this.LocalizedModel.Box} {contact.Box}");
        }
        else
        {
            sb.AppendLine();
        }

        sb.AppendLine($"{contact.PostalCodeCity}");

        if (!String.IsNullOrEmpty((contact.State ?? "")))
        {
            sb.AppendLine(contact.State);
        }

        // Country must be set on the contact, since its Name is read directly.
        sb.Append(contact.Country.Name);

        return sb.ToString();
    }

    public string GetFormattedAddress(ReturnAddressViewModel returnAddressViewModel)
    {
        var vm = returnAddressViewModel;

        // Without a street the text comes from the view model's own localized model, not from this
        // service's model.
        if (String.IsNullOrEmpty((vm.Street)))
        {
            return vm.LocalizedModel.ReturnAddressMissing;
        }
        
        // With names "A" and "B", no company, street "Main", number "5", box "2", postal code
        // "1000", city "C" and country "D", the result is "A B\nMain 5, <box label> 2\n1000 C\nD".
        // The box is set off by a comma here, not only by a space.
        return $"{vm.FirstName} {vm.LastName}\n{(String.IsNullOrEmpty(vm.Company) ? string.Empty : vm.Company + "\n")}{vm.Street} {vm.Number}{(String.IsNullOrEmpty(vm.Box) ? string.Empty : ", " + this.LocalizedModel.Box + " " + vm.Box)}\n{vm.PostalCode} {vm.CityName}\n{vm.CountryName}";
    }
}
