using AutoMapper;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.ReturnAddress;
using Postcard.Mobile.Data.Entities;


namespace Postcard.Mobile.Client.Sydatia.Core.AutoMapper;


public class ReturnAddressProfile : Profile
{
    #region Constructors

    public ReturnAddressProfile()
    {
        CreateMap<ReturnAddress, ReturnAddressViewModel>()
            .ForMember(r => r.CityName, map => map.MapFrom(r => r.City))
            .ForMember(vm => vm.City, obj => { })
            .ReverseMap();
    }

    #endregion
}
