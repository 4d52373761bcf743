/*
 * Provides the generic resource maps: version manifests to ResourceVersions and ResourceVersion,
 * and subjects and items to ResourceSubject<ResourceItem> and ResourceItem. Selected and BaseUrl
 * are ignored, so AutoMapper leaves them unset.
 */
using AutoMapper;
using Postcard.Mobile.Api.BindingModels;
using Postcard.Mobile.Client.Sydatia.Core.Models.Resources;


namespace Postcard.Mobile.Client.Sydatia.Core.AutoMapper.Resources;


public class ResourceProfile : Profile
{
    #region Constructors

    public ResourceProfile()
    {
        CreateMap<ResourceVersionsBindingModel, ResourceVersions>();
        CreateMap<ResourceVersionBindingModel, ResourceVersion>();
        // The same source types are mapped to overlay and sticker types in other profiles;
        // AutoMapper chooses the map by destination type.
        CreateMap<ResourceSubjectBindingModel, ResourceSubject<ResourceItem>>().ForMember(s => s.Selected, ex => ex.Ignore());
        CreateMap<ResourceBindingModel, ResourceItem>().ForMember(i => i.BaseUrl, ex => ex.Ignore());
    }

    #endregion
}
