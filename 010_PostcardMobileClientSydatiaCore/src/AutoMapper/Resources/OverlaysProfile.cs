using AutoMapper;
using Postcard.Mobile.Api.BindingModels;
using Postcard.Mobile.Client.Sydatia.Core.Models.Resources;
using Postcard.Mobile.Client.Sydatia.Core.Models.Resources.Overlay;


namespace Postcard.Mobile.Client.Sydatia.Core.AutoMapper.Resources;


public class OverlaysProfile : Profile
{
    #region Constructors

    public OverlaysProfile()
    {
        CreateMap<ResourceDocumentBindingModel, ResourceDocument<OverlaySubject, global::Postcard.Mobile.Client.Sydatia.Core.Models.Resources.Overlay.Overlay>>();
        CreateMap<ResourceBindingModel, global::Postcard.Mobile.Client.Sydatia.Core.Models.Resources.Overlay.Overlay>();
        CreateMap<ResourceSubjectBindingModel, OverlaySubject>();
        CreateMap<ResourceVersion, OverlaysVersion>();
    }

    #endregion
}
