/*
 * Commit comes in a blocking form and an awaitable form with cancellation.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Quaritro.Persistence.UnitOfWorks
{
    public interface IUnitOfWork
    {
        int Commit();
        Task<int> CommitAsync(CancellationToken cancellationToken = default);
    }
}
