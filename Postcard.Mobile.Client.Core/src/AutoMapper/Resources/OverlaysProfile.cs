/*
 * Registers AutoMapper maps that turn API resource binding models into overlay types: the
 * document, each resource, each subject, and the shared ResourceVersion into OverlaysVersion.
 * Members map by matching names.
 */
using AutoMapper;
using Postcard.Mobile.Api.BindingModels;
using Postcard.Mobile.Client.Core.Models.Resources;

namespace Postcard.Mobile.Client.Core.AutoMapper.Resources
{
    #region Profile

    public class OverlaysProfile : Profile
    {
        public OverlaysProfile()
        {
            CreateMap<ResourceDocumentBindingModel, ResourceDocument<OverlaySubject, Overlay>>();
            CreateMap<ResourceBindingModel, Overlay>();
            CreateMap<ResourceSubjectBindingModel, OverlaySubject>();
            CreateMap<ResourceVersion, OverlaysVersion>();
        }
    }

    #endregion
}
