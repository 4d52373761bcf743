/*
 * The generic data-access contract that the card, city, contact, country and recipient
 * repositories extend. The base form works on whole sets of TEntity and is itself IQueryable, so
 * LINQ can be composed on a repository directly. The keyed form adds lookups, lists, arrays and
 * dictionaries restricted to given ids, along with removal by id. Most reads come in an entity
 * form and a form returning a caller-chosen T, and in both blocking and Task-returning variants.
 * In the base form, Delete, Insert and Update on single entities are synchronous, and
 * InsertAllAsync is the only awaitable write.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Quaritro.Models;

namespace Quaritro.Persistence.Repositories
{
    /// <summary>
    /// TEntity must be a class. Extending IQueryable&lt;TEntity&gt; means Where, Select and other
    /// LINQ operators apply to the repository itself.
    /// </summary>
    public interface IRepository<TEntity> : IQueryable<TEntity>
        where TEntity : class
    {
        /// <summary>
        /// Returns a query typed to T instead of TEntity, not a Task. The second overload adds an
        /// untyped parameters object.
        /// </summary>
        IQueryable<T> AsQueryableAsync<T>();
        IQueryable<T> AsQueryableAsync<T>(object parameters);

        /// <summary>
        /// ToList and ToArray each exist for TEntity and for T. The T forms come with and without a
        /// parameters object, in both blocking and awaitable variants.
        /// </summary>
        List<TEntity> ToList();
        Task<List<TEntity>> ToListAsync(CancellationToken cancellationToken = default);
        Task<List<TEntity>> ToListAsNoTrackingAsync(CancellationToken cancellationToken = default);
        List<T> ToList<T>();
        List<T> ToList<T>(object parameters);

        T[] ToArray<T>();
        T[] ToArray<T>(object parameters);
        TEntity[] ToArray();

        Task<TEntity[]> ToArrayAsync(CancellationToken cancellationToken = default);
        Task<T[]> ToArrayAsync<T>(CancellationToken cancellationToken = default);
        Task<T[]> ToArrayAsync<T>(object parameters, CancellationToken cancellationToken = default);

        Task<List<T>> ToListAsync<T>(CancellationToken cancellationToken = default);
        Task<List<T>> ToListAsync<T>(object parameters, CancellationToken cancellationToken = default);

        /// <summary>
        /// Removal here takes entity instances; the keyed interface below adds removal by id.
        /// </summary>
        void Delete(TEntity entity);
        void DeleteAll(IEnumerable<TEntity> entities);

        //Create
        void Insert(TEntity entity);
        /// <summary>
        /// Bulk insert comes in a blocking and an awaitable form. Unlike most async members,
        /// InsertAllAsync takes no cancellation token.
        /// </summary>
        void InsertAll(IEnumerable<TEntity> entities);
        Task InsertAllAsync(IEnumerable<TEntity> entities);

        //Update
        void Update(TEntity entity);
        /// <summary>
        /// UpdateAll has no awaitable counterpart in either repository interface.
        /// </summary>
        void UpdateAll(IEnumerable<TEntity> entities);
    }

    /// <summary>
    /// Keyed form: TEntity must carry an Id of type TId through IIdentifiable, which lets members
    /// accept ids in place of entities. TId must be IEquatable so ids compare by value.
    /// </summary>
    public interface IRepository<TId, TEntity> : IRepository<TEntity>
        where TId : IEquatable<TId>
        where TEntity : class, IIdentifiable<TId>
    {
        /// <summary>
        /// Each single-id lookup exists in a blocking and an awaitable form, and the entity forms
        /// here are matched by T forms below.
        /// </summary>
        bool Any(TId id);
        TEntity FirstOrDefault(TId id);
        TEntity SingleOrDefault(TId id);

        Task<bool> AnyAsync(TId id, CancellationToken cancellationToken = default);
        Task<TEntity> FirstOrDefaultAsync(TId id, CancellationToken cancellationToken = default);
        Task<TEntity> SingleOrDefaultAsync(TId id, CancellationToken cancellationToken = default);

        /// <summary>
        /// The T forms return the match as a caller-chosen type, and the parameters overloads pass
        /// one extra untyped object.
        /// </summary>
        T FirstOrDefault<T>(TId id);
        T FirstOrDefault<T>(TId id, object parameters);
        T SingleOrDefault<T>(TId id);
        T SingleOrDefault<T>(TId id, object parameters);

        Task<T> FirstOrDefaultAsync<T>(TId id, CancellationToken cancellationToken = default);
        Task<T> FirstOrDefaultAsync<T>(TId id, object parameters, CancellationToken cancellationToken = default);
        Task<T> SingleOrDefaultAsync<T>(TId id, CancellationToken cancellationToken = default);
        Task<T> SingleOrDefaultAsync<T>(TId id, object parameters, CancellationToken cancellationToken = default);

        /// <summary>
        /// Id-list reads take IEnumerable&lt;TId&gt;. Only the TEntity list has a separate
        /// AsNoTracking variant.
        /// </summary>
        Task<List<TEntity>> ToListAsNoTrackingAsync(IEnumerable<TId> ids, CancellationToken cancellationToken = default);
        List<TEntity> ToList(IEnumerable<TId> ids);
        Task<List<TEntity>> ToListAsync(IEnumerable<TId> ids, CancellationToken cancellationToken = default);
        List<T> ToList<T>(IEnumerable<TId> ids);
        List<T> ToList<T>(IEnumerable<TId> ids, object parameters);
        Task<List<T>> ToListAsync<T>(IEnumerable<TId> ids, CancellationToken cancellationToken = default);
        Task<List<T>> ToListAsync<T>(IEnumerable<TId> ids, object parameters, CancellationToken cancellationToken = default);

        TEntity[] ToArray(IEnumerable<TId> ids);
        Task<TEntity[]> ToArrayAsync(IEnumerable<TId> ids, CancellationToken cancellationToken = default);
        T[] ToArray<T>(IEnumerable<TId> ids);
        T[] ToArray<T>(IEnumerable<TId> ids, object parameters);
        Task<T[]> ToArrayAsync<T>(IEnumerable<TId> ids, CancellationToken cancellationToken = default);
        Task<T[]> ToArrayAsync<T>(IEnumerable<TId> ids, object parameters, CancellationToken cancellationToken = default);

        /// <summary>
        /// Dictionary overloads key results either by TId or by a key selector. A Dictionary holds
        /// unique keys, so a selector must give each item its own key.
        /// </summary>
        Dictionary<TId, TEntity> ToDictionary();
        Task<Dictionary<TId, TEntity>> ToDictionaryAsync(CancellationToken cancellationToken = default);
        Dictionary<TId, TEntity> ToDictionary(IEnumerable<TId> ids);
        Task<Dictionary<TId, TEntity>> ToDictionaryAsync(IEnumerable<TId> ids, CancellationToken cancellationToken = default);
        /// <summary>
        /// TId2 lets the key type differ from the id type, for example keying by a name string
        /// while ids are ints.
        /// </summary>
        Dictionary<TId2, T> ToDictionary<TId2, T>(Func<T, TId2> keySelector);
        Dictionary<TId2, T> ToDictionary<TId2, T>(Func<T, TId2> keySelector, object parameters);
        Dictionary<TId2, T> ToDictionary<TId2, T>(Func<T, TId2> keySelector, IEnumerable<TId> ids);
        Dictionary<TId2, T> ToDictionary<TId2, T>(Func<T, TId2> keySelector, IEnumerable<TId> ids, object parameters);
        /// <summary>
        /// Same shapes as above, with the key type fixed to TId.
        /// </summary>
        Dictionary<TId, T> ToDictionary<T>(Func<T, TId> keySelector);
        Dictionary<TId, T> ToDictionary<T>(Func<T, TId> keySelector, object parameters);
        Dictionary<TId, T> ToDictionary<T>(Func<T, TId> keySelector, IEnumerable<TId> ids);
        Dictionary<TId, T> ToDictionary<T>(Func<T, TId> keySelector, IEnumerable<TId> ids, object parameters);

        /// <summary>
        /// Without a key selector, T must itself be IIdentifiable&lt;TId&gt;, so each item's Id is
        /// available to serve as its key.
        /// </summary>
        Dictionary<TId, T> ToDictionary<T>()
            where T : IIdentifiable<TId>;
        Dictionary<TId, T> ToDictionary<T>(object parameters)
            where T : IIdentifiable<TId>;
        Dictionary<TId, T> ToDictionary<T>(IEnumerable<TId> ids)
            where T : IIdentifiable<TId>;
        Dictionary<TId, T> ToDictionary<T>(IEnumerable<TId> ids, object parameters)
            where T : IIdentifiable<TId>;

        Task<Dictionary<TId, T>> ToDictionaryAsync<T>(CancellationToken cancellationToken = default)
            where T : IIdentifiable<TId>;
        Task<Dictionary<TId, T>> ToDictionaryAsync<T>(object parameters, CancellationToken cancellationToken = default)
            where T : IIdentifiable<TId>;
        Task<Dictionary<TId, T>> ToDictionaryAsync<T>(IEnumerable<TId> ids, CancellationToken cancellationToken = default)
            where T : IIdentifiable<TId>;
        Task<Dictionary<TId, T>> ToDictionaryAsync<T>(IEnumerable<TId> ids, object parameters, CancellationToken cancellationToken = default)
            where T : IIdentifiable<TId>;

        /// <summary>
        /// Unlike InsertAllAsync in the base form, this batch write accepts a cancellation token.
        /// </summary>
        Task InsertOrUpdateAllAsync(IEnumerable<TEntity> entities, CancellationToken cancellationToken = default);

        /// <summary>
        /// Clear returns a Task despite lacking the Async suffix, so it must be awaited to observe
        /// its completion and any exception.
        /// </summary>
        Task Clear(CancellationToken cancellationToken = default);
        /// <summary>
        /// Removal by id, singly or in batches, in blocking and awaitable forms. These overload the
        /// entity-based Delete and DeleteAll from the base form.
        /// </summary>
        void Delete(TId id);
        Task DeleteAsync(TId id, CancellationToken cancellationToken = default);
        void DeleteAll(IEnumerable<TId> ids);
        Task DeleteAllAsync(IEnumerable<TId> ids, CancellationToken cancellationToken = default);
    }
}
