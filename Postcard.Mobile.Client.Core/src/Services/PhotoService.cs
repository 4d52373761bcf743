/*
 * Gives Photo entities, keyed by int, the persistence behaviour of EntityService, adding nothing
 * of its own.
 */
using AutoMapper;
using Quaritro.Persistence.Services;
using Quaritro.Persistence.UnitOfWorks;
using Postcard.Mobile.Client.Core.Services.Interfaces;
using Postcard.Mobile.Data.Entities;
using Postcard.Mobile.Data.Repositories;

namespace Postcard.Mobile.Client.Core.Services;

public class PhotoService : EntityService<int, Photo, IPhotoRepository>, IPhotoService
{
    public PhotoService(IUnitOfWork unitOfWork, IPhotoRepository repository, IMapper mapper)
        : base(unitOfWork, repository, mapper)
    {
    }
}
