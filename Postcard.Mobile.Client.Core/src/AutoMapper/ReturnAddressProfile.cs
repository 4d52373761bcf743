/*
 * Maps a stored return address to its view model and back. The entity's City value is shown
 * through the view model's CityName. The view model's own City member gets a configuration entry
 * with no source set.
 */
using AutoMapper;
using Postcard.Mobile.Client.Core.Helpers;
using Postcard.Mobile.Client.Core.ViewModels.City;
using Postcard.Mobile.Client.Core.ViewModels.Country;
using Postcard.Mobile.Client.Core.ViewModels.ReturnAddress;
using Postcard.Mobile.Data.Entities;

namespace Postcard.Mobile.Client.Core.AutoMapper
{
    public class ReturnAddressProfile : Profile
    {
        public ReturnAddressProfile()
        {
            CreateMap<ReturnAddress, ReturnAddressViewModel>()
                .ForMember(vm => vm.CityName, map => map.MapFrom(r => r.City))
                .ForMember(vm => vm.City, map => { })
                .ReverseMap();
        }
    }
}
