using Quaritro.Gncl.Processors.Json;
using Quaritro.Gncl.Stores;
using Postcard.Mobile.Data.Entities;
using Postcard.Mobile.Client.Sydatia.Core.Models.DtoCountries;
using Postcard.Mobile.Client.Localization.Resources.Keys;
using Postcard.Mobile.Tools;
using Postcard.Mobile.Client.Sydatia.Core.Handler.Localize;
using Postcard.Mobile.Client.Sydatia.Core.Models.DtoCities;
using System.Threading.Tasks;

namespace Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;

public interface IImporterService
{
    Task ImportCountriesAsync();
    Task ImportCitiesAsync(string countryCode = "BE");
}
