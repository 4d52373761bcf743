/*
 * Exposes Video entities keyed by int through the generic entity service base and adds no members
 * of its own. All behaviour comes from EntityService, using the given unit of work, repository and
 * mapper.
 */
using AutoMapper;

using Quaritro.Persistence.Services;
using Quaritro.Persistence.UnitOfWorks;

using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using Postcard.Mobile.Data.Entities;
using Postcard.Mobile.Data.Repositories;

namespace Postcard.Mobile.Client.Sydatia.Core.Services
{
    public class VideoService : EntityService<int, Video, IVideoRepository>, IVideoService
    {
        public VideoService(IUnitOfWork unitOfWork, IVideoRepository repository, IMapper mapper) : base(unitOfWork, repository,
            mapper)
        {
        }
    }
}
