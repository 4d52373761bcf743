/*
 * Extends the base repository with lookups by a single id or a set of ids, returning tracked
 * entities or results projected through AutoMapper's ProjectTo with the shared mapping
 * configuration. Single and id-set queries start from DefaultSingleQueryable, and the whole-table
 * dictionaries start from DefaultQueryable, both supplied by the base class. The list, array and
 * dictionary overloads build on the same WithId/WithIds queries. Upsert and Clear only stage
 * changes on the shared DbContext, and none of the methods here call SaveChanges. Deletes by id
 * load the entities first and pass them through EntitiesExceptionsHelper checks before base.Delete
 * removes each one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using AutoMapper;
using AutoMapper.QueryableExtensions;
using Quaritro.Models;
using Quaritro.Persistence.Helpers;
using Microsoft.EntityFrameworkCore;

namespace Quaritro.Persistence.Repositories
{
    // crud and repository
    public class Repository<TId, TEntity> : Repository<TEntity>, IRepository<TId, TEntity>
        where TId : IEquatable<TId>
        where TEntity : class, IIdentifiable<TId>
    {
        /// <summary>
        /// The context and mapping configuration go to the base class, which exposes them here as
        /// Context, Entities and MappingConfigurationProvider.
        /// </summary>
        public Repository(DbContext context, IConfigurationProvider mappingConfigurationProvider) : base(context, mappingConfigurationProvider) { }

        /// <summary>
        /// Forwards to the shared helper so the null check for a requested id is the same across
        /// repositories.
        /// </summary>
        public void EnsureEntityNotNull(TEntity entity, TId id) => EntitiesExceptionsHelper.EnsureEntityNotNull(entity, id);

        public void EnsureEntitiesNotNull(Dictionary<TId, TEntity> entities, IEnumerable<TId> ids) => EntitiesExceptionsHelper.EnsureEntitiesNotNull(entities, ids);

        /// <summary>
        /// The sequence overload forwards to the helper's EnsureEntityNotNull overload that takes a
        /// sequence, comparing the loaded entities with the ids that were asked for.
        /// </summary>
        public void EnsureEntitiesNotNull(IEnumerable<TEntity> entities, IEnumerable<TId> ids) => EntitiesExceptionsHelper.EnsureEntityNotNull(entities, ids);

        /// <summary>
        /// Queries Entities directly rather than DefaultSingleQueryable, so the existence test does
        /// not go through the default single query.
        /// </summary>
        public bool Any(TId id) => Entities.Any(e => e.Id.Equals(id));

        public Task<bool> AnyAsync(TId id, CancellationToken cancellationToken) => Entities.AnyAsync(e => e.Id.Equals(id), cancellationToken);

        #region individual methods

        #region single entity methods

        /// <summary>
        /// Returns null when no row has the id. It is virtual, and Delete loads through it, so an
        /// override also changes which entity Delete removes.
        /// </summary>
        public virtual TEntity FirstOrDefault(TId id) => DefaultSingleQueryable().FirstOrDefault(e => e.Id.Equals(id));

        public virtual Task<TEntity> FirstOrDefaultAsync(TId id, CancellationToken cancellationToken) =>
            DefaultSingleQueryable().FirstOrDefaultAsync(e => e.Id.Equals(id), cancellationToken);
        
        /// <summary>
        /// Unlike FirstOrDefault, this throws InvalidOperationException if more than one row
        /// matches the id.
        /// </summary>
        public virtual TEntity SingleOrDefault(TId id) => DefaultSingleQueryable().SingleOrDefault(e => e.Id.Equals(id));

        public virtual Task<TEntity> SingleOrDefaultAsync(TId id, CancellationToken cancellationToken) =>
            DefaultSingleQueryable().SingleOrDefaultAsync(e => e.Id.Equals(id), cancellationToken);

        #endregion


        #region generic single entity methods

        // queryable methods

        protected IQueryable<TEntity> WithId(TId id) => DefaultSingleQueryable().Where(e => e.Id.Equals(id));

        /// <summary>
        /// ProjectTo turns the AutoMapper map into the query's select, so the database returns T's
        /// shape directly instead of materializing TEntity and mapping it afterwards.
        /// </summary>
        protected IQueryable<T> WithId<T>(TId id) => WithId(id).ProjectTo<T>(MappingConfigurationProvider);

        /// <summary>
        /// The parameters object supplies runtime values for parameterized members in the mapping
        /// configuration, matched by property name.
        /// </summary>
        protected IQueryable<T> WithId<T>(TId id, object parameters) => WithId(id).ProjectTo<T>(MappingConfigurationProvider, parameters);

        // concrete methods

        public T FirstOrDefault<T>(TId id) => WithId<T>(id).FirstOrDefault();

        /// <summary>
        /// Each concrete overload below runs the matching WithId&lt;T&gt; query, returning
        /// default(T) when nothing matches, and the Single variants throw on more than one match.
        /// </summary>
        public T FirstOrDefault<T>(TId id, object parameters) => WithId<T>(id, parameters).FirstOrDefault();

        public Task<T> FirstOrDefaultAsync<T>(TId id, CancellationToken cancellationToken) => WithId<T>(id).FirstOrDefaultAsync(cancellationToken);

        public Task<T> FirstOrDefaultAsync<T>(TId id, object parameters, CancellationToken cancellationToken) => WithId<T>(id, parameters).FirstOrDefaultAsync(cancellationToken);

        public T SingleOrDefault<T>(TId id) => WithId<T>(id).SingleOrDefault();

        public T SingleOrDefault<T>(TId id, object parameters) => WithId<T>(id, parameters).SingleOrDefault();
        
        public Task<T> SingleOrDefaultAsync<T>(TId id, CancellationToken cancellationToken) => WithId<T>(id).SingleOrDefaultAsync(cancellationToken);
        
        public Task<T> SingleOrDefaultAsync<T>(TId id, object parameters, CancellationToken cancellationToken) => WithId<T>(id, parameters).SingleOrDefaultAsync(cancellationToken);

        #endregion

        #endregion


        #region ToListMethods


        #region entity list by Id's 

        /// <summary>
        /// Contains becomes a SQL IN over the ids. Duplicates collapse because this is only a
        /// filter: ids {1, 1, 5} with only row 1 present yield a single entity, and an empty ids
        /// gives an empty result.
        /// </summary>
        protected IQueryable<TEntity> WithIds(IEnumerable<TId> ids) => DefaultSingleQueryable().Where(e => ids.Contains(e.Id));
        protected IQueryable<T> WithIds<T>(IEnumerable<TId> ids) => WithIds(ids).ProjectTo<T>(MappingConfigurationProvider);
        protected IQueryable<T> WithIds<T>(IEnumerable<TId> ids, object parameters) => WithIds(ids).ProjectTo<T>(MappingConfigurationProvider, parameters);
        /// <summary>
        /// Builds the same projection as WithIds&lt;T&gt;; the async list and array overloads below
        /// start from it.
        /// </summary>
        protected IQueryable<T> WithIdsAsync<T>(IEnumerable<TId> ids) => WithIds(ids).ProjectTo<T>(MappingConfigurationProvider);
        protected IQueryable<T> WithIdsAsync<T>(IEnumerable<TId> ids, object parameters) => WithIds(ids).ProjectTo<T>(MappingConfigurationProvider, parameters);

        /// <summary>
        /// Returns entities tracked by the context, which is what lets DeleteAll remove them.
        /// </summary>
        public List<TEntity> ToList(IEnumerable<TId> ids) => WithIds(ids).ToList();

        public Task<List<TEntity>> ToListAsync(IEnumerable<TId> ids, CancellationToken cancellationToken) => WithIds(ids).ToListAsync(cancellationToken);
        /// <summary>
        /// AsNoTracking leaves the entities detached, so changes made to them are not picked up by
        /// the context. DeleteAllAsync uses the tracked ToListAsync instead.
        /// </summary>
        public Task<List<TEntity>> ToListAsNoTrackingAsync(IEnumerable<TId> ids, CancellationToken cancellationToken) => WithIds(ids).AsNoTracking().ToListAsync(cancellationToken);

        /// <summary>
        /// Projected lists follow the same id filter, with the mapping applied in the query.
        /// </summary>
        public List<T> ToList<T>(IEnumerable<TId> ids) => WithIds<T>(ids).ToList();
        public List<T> ToList<T>(IEnumerable<TId> ids, object parameters) => WithIds<T>(ids, parameters).ToList();

        public Task<List<T>> ToListAsync<T>(IEnumerable<TId> ids, CancellationToken cancellationToken) => WithIdsAsync<T>(ids).ToListAsync(cancellationToken);
        public Task<List<T>> ToListAsync<T>(IEnumerable<TId> ids, object parameters, CancellationToken cancellationToken) => WithIdsAsync<T>(ids, parameters).ToListAsync(cancellationToken);

        #endregion

        #region entity array by ids

        /// <summary>
        /// Arrays mirror the list overloads over the same WithIds queries.
        /// </summary>
        public TEntity[] ToArray(IEnumerable<TId> ids) => WithIds(ids).ToArray();
        public Task<TEntity[]> ToArrayAsync(IEnumerable<TId> ids, CancellationToken cancellationToken) => WithIds(ids).ToArrayAsync(cancellationToken);

        public T[] ToArray<T>(IEnumerable<TId> ids) => WithIds<T>(ids).ToArray();
        public T[] ToArray<T>(IEnumerable<TId> ids, object parameters) => WithIds<T>(ids, parameters).ToArray();

        public Task<T[]> ToArrayAsync<T>(IEnumerable<TId> ids, CancellationToken cancellationToken) => WithIdsAsync<T>(ids).ToArrayAsync(cancellationToken);
        public Task<T[]> ToArrayAsync<T>(IEnumerable<TId> ids, object parameters, CancellationToken cancellationToken) => WithIdsAsync<T>(ids, parameters).ToArrayAsync(cancellationToken);


        #endregion

        #region dictionaries

        /// <summary>
        /// Reads the whole default query into memory keyed by Id. Enumerable.ToDictionary throws
        /// ArgumentException if two rows share an Id.
        /// </summary>
        public Dictionary<TId, TEntity> ToDictionary() => DefaultQueryable().ToDictionary(e => e.Id);

        public Task<Dictionary<TId, TEntity>> ToDictionaryAsync(CancellationToken cancellationToken) => DefaultQueryable().ToDictionaryAsync(e => e.Id, cancellationToken);

        /// <summary>
        /// Only ids that exist become keys, so requesting {1, 2} when row 2 is missing returns one
        /// entry and no error.
        /// </summary>
        public Dictionary<TId, TEntity> ToDictionary(IEnumerable<TId> ids) => WithIds(ids).ToDictionary(e => e.Id);

        public Task<Dictionary<TId, TEntity>> ToDictionaryAsync(IEnumerable<TId> ids, CancellationToken cancellationToken) => WithIds(ids).ToDictionaryAsync(e => e.Id, cancellationToken);

        /// <summary>
        /// The key selector runs in memory after the full projected list is loaded. Keying by a
        /// non-unique value, such as two rows mapping to the same name, throws ArgumentException.
        /// </summary>
        public Dictionary<TId2, T> ToDictionary<TId2, T>(Func<T, TId2> keySelector) => ToList<T>().ToDictionary(keySelector);
        public Dictionary<TId2, T> ToDictionary<TId2, T>(Func<T, TId2> keySelector, object parameters) => ToList<T>(parameters).ToDictionary(keySelector);
        public Dictionary<TId2, T> ToDictionary<TId2, T>(Func<T, TId2> keySelector, IEnumerable<TId> ids) => ToList<T>(ids).ToDictionary(keySelector);
        public Dictionary<TId2, T> ToDictionary<TId2, T>(Func<T, TId2> keySelector, IEnumerable<TId> ids, object parameters) => ToList<T>(ids, parameters).ToDictionary(keySelector);

        public Dictionary<TId, T> ToDictionary<T>(Func<T, TId> keySelector) => ToList<T>().ToDictionary(keySelector);
        public Dictionary<TId, T> ToDictionary<T>(Func<T, TId> keySelector, object parameters) => ToList<T>(parameters).ToDictionary(keySelector);
        public Dictionary<TId, T> ToDictionary<T>(Func<T, TId> keySelector, IEnumerable<TId> ids) => ToList<T>(ids).ToDictionary(keySelector);
        public Dictionary<TId, T> ToDictionary<T>(Func<T, TId> keySelector, IEnumerable<TId> ids, object parameters) => ToList<T>(ids, parameters).ToDictionary(keySelector);

        /// <summary>
        /// The projected type carries its own Id, so this keys by it without the caller passing a
        /// selector.
        /// </summary>
        public Dictionary<TId, T> ToDictionary<T>() where T : IIdentifiable<TId> => ToDictionary<T>(t => t.Id);
        public Dictionary<TId, T> ToDictionary<T>(object parameters) where T : IIdentifiable<TId> => ToDictionary<T>(t => t.Id, parameters);
        public Dictionary<TId, T> ToDictionary<T>(IEnumerable<TId> ids) where T : IIdentifiable<TId> => ToDictionary<T>(t => t.Id, ids);
        public Dictionary<TId, T> ToDictionary<T>(IEnumerable<TId> ids, object parameters) where T : IIdentifiable<TId> => ToDictionary<T>(t => t.Id, ids, parameters);
        /// <summary>
        /// Awaits the projected list, then builds the dictionary in memory.
        /// </summary>
        public async Task<Dictionary<TId, T>> ToDictionaryAsync<T>(CancellationToken cancellationToken) where T : IIdentifiable<TId> => (await ToListAsync<T>(cancellationToken)).ToDictionary(t => t.Id);
        public async Task<Dictionary<TId, T>> ToDictionaryAsync<T>(object parameters, CancellationToken cancellationToken) where T : IIdentifiable<TId> => (await ToListAsync<T>(parameters, cancellationToken)).ToDictionary(t => t.Id);
        public async Task<Dictionary<TId, T>> ToDictionaryAsync<T>(IEnumerable<TId> ids, CancellationToken cancellationToken) where T : IIdentifiable<TId> => (await ToListAsync<T>(ids, cancellationToken)).ToDictionary(t => t.Id);
        public async Task<Dictionary<TId, T>> ToDictionaryAsync<T>(IEnumerable<TId> ids, object parameters, CancellationToken cancellationToken) where T : IIdentifiable<TId> => (await ToListAsync<T>(ids, parameters, cancellationToken)).ToDictionary(t => t.Id);

        #endregion
        #endregion

        #region upsert methods

        /// <summary>
        /// Works in one read plus staged changes: a single IN query fetches the existing rows, and
        /// then each input is either copied onto its tracked row or added. For input ids {1, 2}
        /// where only 1 exists, row 1 is updated and entity 2 is added.
        /// </summary>
        public virtual async Task InsertOrUpdateAllAsync(IEnumerable<TEntity> entities, CancellationToken cancellationToken)
        {
            // only the entities that already exist are pulled back, they are checked against
            // the given set and each entity is either added or updated
            var upsertEntities = entities.ToList();

            // Materializing the input first lets the id list be enumerated both here and in the
            // loop. Reading through Context.Set returns tracked entities, which SetValues needs.
            var existingLookup = await Context.Set<TEntity>()
                .Where(up => upsertEntities.Select(e => e.Id).Contains(up.Id))
                .ToDictionaryAsync(up => up.Id, cancellationToken);

            foreach (var entity in upsertEntities)
            {
                // On a miss, foundEntity is left null, which sends the entity to the Add branch.
                existingLookup.TryGetValue(entity.Id, out var foundEntity);

                if (foundEntity is not null)
                {
                    // SetValues copies property values from the given object onto the tracked
                    // entity, and the context marks the changed ones modified. If an existing Id
                    // appears twice in the input, the later entity's values win.
                    Context.Entry(foundEntity).CurrentValues.SetValues(entity);
                }

                else
                {
                    // Marks the entity Added, so it is inserted at the next save.
                    Context.Set<TEntity>().Add(entity);
                }
            }
        }

        #endregion

        #region delete methods

        /// <summary>
        /// Loads through the virtual FirstOrDefault, runs the helper check for a missing entity,
        /// and only then hands the entity to the base Delete.
        /// </summary>
        public virtual void Delete(TId id)
        {
            var entity = FirstOrDefault(id);
            EnsureEntityNotNull(entity, id);
            base.Delete(entity);
        }

        public virtual async Task DeleteAsync(TId id, CancellationToken cancellationToken)
        {
            var entity = await FirstOrDefaultAsync(id, cancellationToken);
            EnsureEntityNotNull(entity, id);
            base.Delete(entity);
        }

        public virtual void DeleteAll(IEnumerable<TId> ids)
        {
            // Reuses the sequence when it is already a list, so a lazy sequence is not enumerated
            // twice: once for the query and once for the check.
            var idsList = ids as IList<TId> ?? ids.ToList();
            var entities = ToList(idsList);
            // Compares the loaded entities with every requested id before anything is removed.
            EnsureEntitiesNotNull(entities, idsList);
            foreach (var entity in entities)
            {
                base.Delete(entity);
            }
        }

        public virtual async Task DeleteAllAsync(IEnumerable<TId> ids, CancellationToken cancellationToken)
        {
            var idsList = ids as IList<TId> ?? ids.ToList();
            // Uses the tracked ToListAsync so base.Delete works on entities the context knows
            // about.
            var entities = await ToListAsync(idsList, cancellationToken);
            EnsureEntitiesNotNull(entities, idsList);
            foreach (var entity in entities)
            {
                base.Delete(entity);
            }
        }

        /// <summary>
        /// Enumerating the set loads every row and marks each one deleted. Rows leave the database
        /// only when the context is saved, and the returned task is already complete.
        /// </summary>
        public virtual Task Clear(CancellationToken cancellationToken)
        {
            Context.RemoveRange(Context.Set<TEntity>());
            return Task.CompletedTask;
        }

        #endregion
    }
}
