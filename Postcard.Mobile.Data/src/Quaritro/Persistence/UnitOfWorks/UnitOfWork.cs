/*
 * Commits a DbContext's pending changes synchronously or asynchronously. Only the async path takes
 * the per-instance one-slot semaphore: it retries the wait in one-second tries up to 15 times,
 * logs inside a scope naming the context and thread, and releases the lock after SaveChangesAsync
 * whether it succeeds or throws.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Quaritro.Persistence.UnitOfWorks
{
    public class UnitOfWork : IUnitOfWork
    {
        public ILogger<UnitOfWork> Logger { get; }
        protected DbContext Context { get; }
        protected SemaphoreSlim Semaphore { get; }

        public UnitOfWork(DbContext context, ILogger<UnitOfWork> logger)
        {
            if (context == null)
                throw new ArgumentNullException(nameof(context));
            this.Logger = logger;
            Context = context;
            Semaphore = new SemaphoreSlim(1, 1);
        }

        /// <summary>
        /// Set once when the type is first initialized, so "main thread" means whichever thread
        /// first touched UnitOfWork.
        /// </summary>
        private static int _mainThreadId = Thread.CurrentThread.ManagedThreadId;

        int IUnitOfWork.Commit()
        {
            return Context.SaveChanges();
        }

        async Task<int> IUnitOfWork.CommitAsync(CancellationToken cancellationToken)
        {
            var threadId = Thread.CurrentThread.ManagedThreadId;
            // The label keeps the last two digits of each number padded to three, e.g. hash 12345
            // and thread 7 give "045-007".
            using (Logger.BeginScope($"UnitOfWork({Context.GetHashCode() % 100:D3}-{threadId % 100:D3})"))
            {
                if (threadId != _mainThreadId)
                    Logger.LogWarning($"CommitAsync not on main thread! ({threadId} != {_mainThreadId})");
                Logger.LogDebug("Try acquire lock ...");

                int retry = 0;
                // WaitAsync returns false after each one-second timeout; after 15 failures retry
                // equals 15 and the loop exits, which the check below turns into a
                // TimeoutException. Cancellation throws out of the wait itself.
                do
                {
                    if (await Semaphore.WaitAsync(TimeSpan.FromSeconds(1), cancellationToken))
                        break;
                    Logger.LogDebug($"Fail to acquire lock : tentative {++retry:D2}");
                } while (retry < 15); // Try acquire lock during approximately 15 seconds
                if (retry >= 15)
                {
                    TimeoutException ex = new TimeoutException("Unable acquire the lock to commit unit of work after 15s!");
                    Logger.LogCritical(ex, ex.Message);
                    throw ex;
                }
                Logger.LogDebug("Lock acquired");
                try
                {
                    var count = await Context.SaveChangesAsync(cancellationToken);
                    Logger.LogInformation($"Commited {count} changes.");
                    return count;
                }
                catch (Exception ex)
                {
                    Logger.LogError(ex, ex.Message);
                    throw;
                }
                finally
                {
                    Logger.LogDebug($"Release lock ...");
                    // The lock is always held here, because the try block is entered only after it
                    // is acquired.
                    Semaphore.Release();
                }
            }
        }
    }
}
