/*
 * Declares country and city imports. Cities default to country code "BE", and neither method takes
 * a token.
 */
using Postcard.Mobile.Data.Entities;
using Postcard.Mobile.Tools;
using System.Threading.Tasks;

namespace Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;

public interface IImporterService
{
    Task ImportCountriesAsync();
    Task ImportCitiesAsync(string countryCode = "BE");
}
