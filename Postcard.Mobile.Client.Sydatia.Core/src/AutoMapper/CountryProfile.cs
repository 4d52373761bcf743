/*
 * Builds country maps whose display name depends on the app language, which is read once when the
 * profile is constructed.
 */
using AutoMapper;
using Microsoft.Extensions.DependencyInjection;
using Postcard.Mobile.Api.BindingModels;
using Postcard.Mobile.Api.Client;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Country;
using Postcard.Mobile.Data.Entities;
using System.Linq.Expressions;

namespace Postcard.Mobile.Client.Sydatia.Core.AutoMapper
{
    public class CountryProfile : Profile
    {
        public CountryProfile()
        {
            // ILangProviderService must be registered before this profile is created. A later
            // language change only takes effect when the profile is built again. For example, if
            // Language() returns "EN", Name is read from NameEN.
            var langProvider = Quaritro.Xamarin.CrossPlatform.ServiceLocator.Current.GetService<ILangProviderService>();
            string propertyName = "Name" + langProvider.Language();

            CreateMap<Country, CountryItemViewModel>()
                    .ForMember(vm => vm.Name, cfg => cfg.MapFrom(propertyName))
                    .ForMember(vm => vm.Click, cfg => cfg.Ignore())
                    .ReverseMap();

            CreateMap<Country, CountryBindingModel>()
                    .ForMember(bm => bm.CodeISO, map => map.MapFrom(c => c.CountryCode))                    
                    .ForMember(bm => bm.Name, map => map.MapFrom(c => c.NameEN));
        }
    }
}
