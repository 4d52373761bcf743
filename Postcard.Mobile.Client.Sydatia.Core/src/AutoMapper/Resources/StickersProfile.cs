/*
 * Maps resource binding models into the sticker-specific ResourceDocument, Sticker and
 * StickerSubject types, and maps ResourceVersion to StickersVersion. On Sticker, both Thumbnail
 * and BaseUrl are ignored and left unset by the mapper, as is Selected on StickerSubject.
 */
using AutoMapper;
using Postcard.Mobile.Api.BindingModels;
using Postcard.Mobile.Client.Sydatia.Core.Models.Resources;
using Postcard.Mobile.Client.Sydatia.Core.Models.Resources.Sticker;


namespace Postcard.Mobile.Client.Sydatia.Core.AutoMapper.Resources;


public class StickersProfile : Profile
{
    #region Constructors

    public StickersProfile()
    {
        CreateMap<ResourceDocumentBindingModel, ResourceDocument<StickerSubject, Sticker>>();
        CreateMap<ResourceBindingModel, Sticker>().ForMember(s => s.Thumbnail, ex => ex.Ignore()).ForMember(s => s.BaseUrl, ex => ex.Ignore());
        CreateMap<ResourceSubjectBindingModel, StickerSubject>().ForMember(s => s.Selected, ex => ex.Ignore());
        CreateMap<ResourceVersion, StickersVersion>();
    }

    #endregion
}
