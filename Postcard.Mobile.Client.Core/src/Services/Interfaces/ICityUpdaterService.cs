/*
 * Single awaitable city update for a country code that defaults to "BE"; it takes no cancellation
 * token.
 */
using System.Resources;
using Postcard.Mobile.Api.Client.Interfaces;
using Postcard.Mobile.Api.Client.Services.Interfaces.Http;
using Postcard.Mobile.Client.Core.Settings.Interfaces;
using Postcard.Mobile.Data.Entities;

namespace Postcard.Mobile.Client.Core.Services.Interfaces
{
    public interface ICityUpdaterService
    {
        Task UpdateCitiesAsync(string countryCode = "BE");
    }
}
