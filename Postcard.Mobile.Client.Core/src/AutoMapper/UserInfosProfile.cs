/*
 * Maps user details, return addresses and terms data from API binding models into client models.
 */
using AutoMapper;
using Postcard.Mobile.Api.BindingModels;
using Postcard.Mobile.Client.Core.Models;

namespace Postcard.Mobile.Client.Core.AutoMapper
{
    public class UserInfosProfile : Profile
    {
        public UserInfosProfile()
        {
            CreateMap<UserInfosBindingModel, UserInfos>();

            // The nested Country object is flattened into two fields: its Name goes to CountryName
            // and its CodeISO to CountryCode.
            CreateMap<Postcard.Mobile.Api.BindingModels.ReturnAddressBindingModel, ReturnAddress>()
                .ForMember(vm => vm.CountryName, map => map.MapFrom(r => r.Country.Name))
                .ForMember(vm => vm.CountryCode, map => map.MapFrom(r => r.Country.CodeISO));

            // Properties are matched by name; the differing type names don't affect that.
            CreateMap<CGUBindingModel, GCU>();
        }
    }
}
