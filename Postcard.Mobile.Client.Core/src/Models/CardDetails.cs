/*
 * Holds one card's message, recipient name and address, optional photo URL and optional font
 * settings.
 */
using Postcard.Mobile.Data.Entities.Owned;

namespace Postcard.Mobile.Client.Core.Models;

public class CardDetails
{
    /// <summary>
    /// The null! initializers only silence nullable warnings, so each string is still null until it
    /// is assigned.
    /// </summary>
    public string Message { get; set; } = null!;
    public string Company { get; set; } = null!;
    public string FirstName { get; set; } = null!;
    public string LastName { get; set; } = null!;
    public string City { get; set; } = null!;
    public string ZipCode { get; set; } = null!;
    public string StreetAndNumber { get; set; } = null!;
    public string State { get; set; } = null!;
    public string? CountryCodeISO { get; set; } = null!;
    public string? CountryNameEN { get; set; } = null!;
    public string? PhotoUrl { get; set; }
    public FontSettings? FontSettings { get; set; }
}
