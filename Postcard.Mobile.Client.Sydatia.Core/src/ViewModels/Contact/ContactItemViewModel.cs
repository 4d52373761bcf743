/*
 * Holds one saved contact for the contact list and builds display strings from its fields.
 * FullAddress is produced by the address formatter service. Click does nothing when run, and
 * LongPress emits the contact's Id.
 */
using System;
using System.Reactive;
using Microsoft.Extensions.DependencyInjection;
using Postcard.Mobile.Client.Sydatia.Core.Handler.Interfaces;
using Quaritro.Xamarin.CrossPlatform;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Contact;

/// <summary>
///     A saved contact in the contact list: its address, whether it is selected, and its Click (edit) and LongPress actions.
/// </summary>
public class ContactItemViewModel : BaseRxViewModel
{
    /// <summary>
    /// Resolved from ServiceLocator when the item is constructed. FullAddress passes the whole item
    /// to it on every read.
    /// </summary>
    private ISydatiaAddressFormatterService AddressFormatterService { get; } = ServiceLocator.Current.GetService<ISydatiaAddressFormatterService>();

    public ContactItemViewModel()
    {
        // Takes an int argument and does nothing with it, so running Click has no effect of its
        // own.
        Click = ReactiveCommand.Create<int>(_ => { });
        // Yields the current Id at execution time, so subscribers learn which contact was
        // long-pressed.
        LongPress = ReactiveCommand.Create(() => Id);
    }

    public string Id { get; set; }

    public int? RecipientId { get; set; }

    public string FirstName { get; set; }

    public string LastName { get; set; }

    public string Company { get; set; }

    public string Street { get; set; }

    public string Number { get; set; }

    public string Box { get; set; }

    public string PostalCode { get; set; }

    public string State { get; set; }

    public DateTime Birthday { get; set; }

    public bool Deleted { get; set; }

    public City.CityItemViewModel City { get; set; }

    public Country.CountryItemViewModel Country { get; set; }

    [Reactive]
    public bool Selected { get; set; }

    public ReactiveCommand<int, Unit> Click { get; }

    public ReactiveCommand<Unit, string> LongPress { get; }

    /// <summary>
    /// Null parts interpolate as empty, so with only LastName "Doe" set this gives " Doe".
    /// </summary>
    public string FormattedName => $"{FirstName} {LastName}";

    public string StreetNumber => $"{Street} {Number}";

    /// <summary>
    /// A blank PostalCode falls back to the city name alone, or "" with no city. Otherwise
    /// PostalCode "1234" and City.Name "X" give "1234 X".
    /// </summary>
    public string PostalCodeCity => string.IsNullOrWhiteSpace(PostalCode) ? City?.Name ?? "" : $"{PostalCode} {City?.Name}";

    public string FullAddress => AddressFormatterService.GetFormattedAddress(this);

    public string EditButtonTitle => L.contact_edit;
}
