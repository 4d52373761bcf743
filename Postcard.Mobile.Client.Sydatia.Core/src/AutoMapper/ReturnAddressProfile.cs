/*
 * Maps the ReturnAddress database entity to its view model in both directions. The view model's
 * CityName is filled from the entity's City, and the view model's City is left unset.
 * MemberList.None turns off unmapped-member validation for this map.
 */
using AutoMapper;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.ReturnAddress;
using Postcard.Mobile.Data.Entities;


namespace Postcard.Mobile.Client.Sydatia.Core.AutoMapper;


public class ReturnAddressProfile : Profile
{
    #region Constructors

    public ReturnAddressProfile()
    {
        CreateMap<ReturnAddress, ReturnAddressViewModel>(MemberList.None)
            .ForMember(r => r.CityName, map => map.MapFrom(r => r.City))
            .ForMember(vm => vm.City, obj => obj.Ignore())
            .ReverseMap();
    }

    #endregion
}
