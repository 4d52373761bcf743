/*
 * Registers AutoMapper maps from the API version binding models to ResourceVersions and
 * ResourceVersion, and from a subject binding model to a generic ResourceSubject of ResourceItem.
 */
using AutoMapper;
using Postcard.Mobile.Api.BindingModels;
using Postcard.Mobile.Client.Core.Models.Resources;

namespace Postcard.Mobile.Client.Core.AutoMapper.Resources
{
    #region Profile

    public class ResourceProfile : Profile
    {
        public ResourceProfile()
        {
            CreateMap<ResourceVersionsBindingModel, ResourceVersions>();
            CreateMap<ResourceVersionBindingModel, ResourceVersion>();
            CreateMap<ResourceSubjectBindingModel, ResourceSubject<ResourceItem>>();
        }
    }

    #endregion
}
