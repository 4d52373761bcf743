using AutoMapper;
using Quaritro.Persistence.Services;
using Quaritro.Persistence.UnitOfWorks;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using Postcard.Mobile.Data.Entities;
using Postcard.Mobile.Data.Repositories;

namespace Postcard.Mobile.Client.Sydatia.Core.Services
{
    public class PhotoService : EntityService<int, Photo, IPhotoRepository>, IPhotoService
    {
        #region Constructor

        /// <summary>
        /// Method <see cref="PhotoService" /> -> Initializes a new instance of <see cref="PhotoService" />.
        /// </summary>
        /// <param name="unitOfWork">The <see cref="IUnitOfWork" /> unit of work dependency injected.</param>
        /// <param name="repository">The <see cref="IPhotoRepository" /> dependency injected.</param>
        /// <param name="mapper">The <see cref="IMapper" /> dependency injected.</param>
        public PhotoService(
            IUnitOfWork unitOfWork,
            IPhotoRepository repository,
            IMapper mapper)
            : base(unitOfWork, repository, mapper)
        {
        }

        #endregion Constructor
    }
}
