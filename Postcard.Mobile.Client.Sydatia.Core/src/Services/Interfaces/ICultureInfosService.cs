/*
 * Declares read-only reading direction flags plus a default country ISO code and name.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;

public interface ICultureInfosService
{
    bool IsRTL { get; }
    bool IsLTR { get; }
    string DefaultCountryISOCode { get; }
    string DefaultCountryName { get; }
}
