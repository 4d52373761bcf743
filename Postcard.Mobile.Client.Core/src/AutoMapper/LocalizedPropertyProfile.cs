/*
 * Maps localized API values either into the client model or straight into a single string.
 */
using AutoMapper;
using Postcard.Mobile.Api.BindingModels;
using Postcard.Mobile.Client.Core.Helpers;
using Postcard.Mobile.Client.Core.Models;

namespace Postcard.Mobile.Client.Core.AutoMapper
{
    public class LocalizedPropertyProfile : Profile
    {
        public LocalizedPropertyProfile()
        {
            CreateMap<LocalizedPropertyBindingModel, LocalizedProperty>();

            // Any string destination fed from a LocalizedPropertyBindingModel receives the result
            // of Localized().
            CreateMap<LocalizedPropertyBindingModel, string>().ConvertUsing(source => source.Localized());
        }
    }
}
