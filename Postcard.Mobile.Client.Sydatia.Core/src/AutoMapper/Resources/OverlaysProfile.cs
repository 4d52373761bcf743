/*
 * Maps resource binding models into the overlay-specific ResourceDocument, Overlay and
 * OverlaySubject types, and maps ResourceVersion to OverlaysVersion. BaseUrl and Selected are
 * ignored, so AutoMapper leaves them unset and does not report them as unmapped during
 * configuration validation.
 */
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
        // The Overlay class is written with its full global path so that the name resolves to the
        // class rather than to the Overlay namespace that contains it.
        CreateMap<ResourceDocumentBindingModel, ResourceDocument<OverlaySubject, global::Postcard.Mobile.Client.Sydatia.Core.Models.Resources.Overlay.Overlay>>();
        CreateMap<ResourceBindingModel, global::Postcard.Mobile.Client.Sydatia.Core.Models.Resources.Overlay.Overlay>().ForMember(o => o.BaseUrl, ex => ex.Ignore());
        CreateMap<ResourceSubjectBindingModel, OverlaySubject>().ForMember(s => s.Selected, ex => ex.Ignore());
        CreateMap<ResourceVersion, OverlaysVersion>();
    }

    #endregion
}
