/*
 * Declares one-way AutoMapper maps from the remote app, iOS and Android configuration binding
 * models to their client models, matched by member names.
 */
using AutoMapper;
using Postcard.Mobile.Api.BindingModels;
using Postcard.Mobile.Client.Sydatia.Core.Models;


namespace Postcard.Mobile.Client.Sydatia.Core.AutoMapper;


public class RemoteAppConfigProfile : Profile
{

    #region Constructors

    public RemoteAppConfigProfile()
    {
        CreateMap<RemoteAppConfigBindingModel, RemoteAppConfig>();
        CreateMap<RemoteiOSConfigBindingModel, RemoteiOSConfig>();
        CreateMap<RemoteAndroidConfigBindingModel, RemoteAndroidConfig>();
    }

    #endregion
}
