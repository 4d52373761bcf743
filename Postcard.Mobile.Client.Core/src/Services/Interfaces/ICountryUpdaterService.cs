/*
 * Single awaitable country update; the token defaults to default, so it can be omitted.
 */
using System.Resources;
using AutoMapper;
using Postcard.Mobile.Api.Client.Interfaces;
using Postcard.Mobile.Api.Client.Services.Interfaces.Http;
using Postcard.Mobile.Client.Core.Settings.Interfaces;

namespace Postcard.Mobile.Client.Core.Services.Interfaces
{
    public interface ICountryUpdaterService
    {
        Task UpdateCountriesAsync(CancellationToken cancelationToken = default);
    }
}
