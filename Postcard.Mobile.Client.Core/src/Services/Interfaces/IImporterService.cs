/*
 * Imports countries and cities asynchronously. The city import takes a country code defaulting to
 * "BE", and neither method accepts a cancellation token.
 */
using System.Threading.Tasks;
using AutoMapper;
using Newtonsoft.Json;
using Postcard.Mobile.Api.Client.Interfaces;
using Postcard.Mobile.Api.Client.Services.Interfaces.Http;
using Postcard.Mobile.Client.Core.Helpers;
using Postcard.Mobile.Client.Core.Settings.Interfaces;
using Postcard.Mobile.Data.Entities;
using PCLExt.FileStorage;
using PCLExt.FileStorage.Folders;

namespace Postcard.Mobile.Client.Core.Services.Interfaces
{
    public interface IImporterService
    {
        Task ImportCountriesAsync();
        Task ImportCitiesAsync(string countryCode = "BE");
    }
}
