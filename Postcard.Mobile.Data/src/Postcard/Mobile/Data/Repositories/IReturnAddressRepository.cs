/*
 * Repository for ReturnAddress entities keyed by int, with no members of its own.
 */
using Quaritro.Persistence.Repositories;
using Postcard.Mobile.Data.Entities;

namespace Postcard.Mobile.Data.Repositories
{
    public interface IReturnAddressRepository : IRepository<int, ReturnAddress>
    {
    }
}
