/*
 * Maps localized values from the API either to a local model or straight to a string.
 */
using AutoMapper;
using Postcard.Mobile.Api.BindingModels;
using Postcard.Mobile.Client.Sydatia.Core.Helpers;
using Postcard.Mobile.Client.Sydatia.Core.Models;

namespace Postcard.Mobile.Client.Sydatia.Core.AutoMapper
{
    public class LocalizedPropertyProfile : Profile
    {
        public LocalizedPropertyProfile()
        {
            CreateMap<LocalizedPropertyBindingModel, LocalizedProperty>();
            // Any LocalizedPropertyBindingModel source member that lands on a string destination
            // is reduced by calling Localized().
            CreateMap<LocalizedPropertyBindingModel, string>().ConvertUsing(source => source.Localized());
        }
    }
}
