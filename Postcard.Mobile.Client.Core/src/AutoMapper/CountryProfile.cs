/*
 * Maps countries to the list view model, choosing the name property that matches the app language,
 * and to the API binding model.
 */
using AutoMapper;
using Quaritro.Xamarin.CrossPlatform;
using Microsoft.Extensions.DependencyInjection;
using Postcard.Mobile.Api.BindingModels;
using Postcard.Mobile.Client.Core.Helpers;
using Postcard.Mobile.Client.Core.ViewModels.Country;
using Postcard.Mobile.Data.Entities;
using Postcard.Mobile.Api.Client;

namespace Postcard.Mobile.Client.Core.AutoMapper
{
    public class CountryProfile : Profile
    {
        public CountryProfile()
        {
            // Read once when the profile is built, so a later language change isn't seen. If
            // Language() returned "EN", NameEN would be read by reflection. A value with no
            // matching property makes GetProperty return null and the mapping throw.
            string propertyName = "Name" + ServiceLocator.Current.GetService<ILangProviderService>().Language();
            CreateMap<Country, CountryItemViewModel>()
                .ForMember(vm => vm.Name, map => map.MapFrom(c => (string)c.GetType().GetProperty(propertyName).GetValue(c, null)))
                .ReverseMap();

            // The binding model always carries the English name, whatever the app language.
            CreateMap<Country, CountryBindingModel>()
                .ForMember(bm => bm.CodeISO, map => map.MapFrom(c => c.CountryCode))
                .ForMember(bm => bm.Name, map => map.MapFrom(c => c.NameEN));

        }
    }
}
