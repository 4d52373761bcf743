/*
 * Registers AutoMapper maps that turn API resource binding models into sticker types, the same
 * four maps as for overlays: document, resource, subject and version.
 */
using AutoMapper;
using Postcard.Mobile.Api.BindingModels;
using Postcard.Mobile.Client.Core.Models.Resources;

namespace Postcard.Mobile.Client.Core.AutoMapper.Resources
{
    #region Profile

    public class StickersProfile : Profile
    {
        public StickersProfile()
        {
            CreateMap<ResourceDocumentBindingModel, ResourceDocument<StickerSubject, Sticker>>();
            // Thumbnail is skipped, so a mapped Sticker keeps whatever Thumbnail value it had when
            // it was built.
            CreateMap<ResourceBindingModel, Sticker>()
                .ForMember(s => s.Thumbnail, ex =>
                {
                    ex.Ignore();
                });
            CreateMap<ResourceSubjectBindingModel, StickerSubject>();
            CreateMap<ResourceVersion, StickersVersion>();
        }
    }

    #endregion
}
