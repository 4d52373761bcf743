/*
 * Maps user information, return-address and CGU binding models to client models. The return
 * address here is the client model type, not the database entity mapped in ReturnAddressProfile.
 */
using AutoMapper;
using Postcard.Mobile.Api.BindingModels;
using Postcard.Mobile.Client.Sydatia.Core.Models;


namespace Postcard.Mobile.Client.Sydatia.Core.AutoMapper;


public class UserInfosProfile : Profile
{

    #region Constructors

    public UserInfosProfile()
    {
        CreateMap<UserInfosBindingModel, UserInfos>();
        // The nested Country is flattened, with its Name and CodeISO copied into CountryName and
        // CountryCode. AutoMapper evaluates these MapFrom expressions null-safely, so a missing
        // Country leaves both members null.
        CreateMap<ReturnAddressBindingModel, ReturnAddress>()
            .ForMember(vm => vm.CountryName, map => map.MapFrom(r => r.Country.Name))
            .ForMember(vm => vm.CountryCode, map => map.MapFrom(r => r.Country.CodeISO));

        CreateMap<CGUBindingModel, GCU>();
    }

    #endregion
}
