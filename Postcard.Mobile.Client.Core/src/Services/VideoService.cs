/*
 * Gives int-keyed video entities the generic entity-service behaviour, passing in the unit of
 * work, video repository and mapper, and adds no members of its own.
 */
using Quaritro.Persistence.UnitOfWorks;
using Postcard.Mobile.Client.Core.Services.Interfaces;
using Postcard.Mobile.Data.Entities;
using Postcard.Mobile.Data.Repositories;
using AutoMapper;

namespace Postcard.Mobile.Client.Core.Services
{
    public class VideoService : Quaritro.Persistence.Services.EntityService<int, Video, IVideoRepository>, IVideoService
    {
        public VideoService(IUnitOfWork unitOfWork, IVideoRepository repository, IMapper mapper)
            : base(unitOfWork, repository, mapper)
        {
        }
    }
}
