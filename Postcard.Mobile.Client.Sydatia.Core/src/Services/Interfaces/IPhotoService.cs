/*
 * Declares the photo entity service, keyed by int, with no extra members.
 */
using Quaritro.Persistence.Services;
using Postcard.Mobile.Data.Entities;

namespace Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;

public interface IPhotoService : IEntityService<int, Photo>
{
}
