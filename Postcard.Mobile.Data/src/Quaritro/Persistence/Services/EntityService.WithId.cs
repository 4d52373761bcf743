/*
 * Wraps an id-keyed repository behind the service interface. The reads forward one-to-one to the
 * repository, passing the optional parameters object unchanged to its mapped reads. The commands
 * map binding models onto entities with AutoMapper and persist them through the base class's
 * InsertAsync and UpdateAsync, and the generic variants then read the stored row back by id,
 * projected to T. Deletes call the repository first and then commit the unit of work, so removals
 * take effect only once the commit runs.
 */
using AutoMapper;

using Quaritro.Models;
using Quaritro.Persistence.Repositories;
using Quaritro.Persistence.UnitOfWorks;

namespace Quaritro.Persistence.Services;

/// <summary>
/// Entity service for entities identified by a <typeparamref name="TId"/>: the id-based reads delegate to the
/// repository, the commands go through the repository and commit the unit of work.
/// </summary>
public class EntityService<TId, TEntity, TRepository> : EntityService<TEntity, TRepository>, IEntityService<TId, TEntity>
    where TId : IEquatable<TId>
    where TEntity : class, IIdentifiable<TId>
    where TRepository : IRepository<TId, TEntity>
{
    /// <summary>
    /// All three dependencies go to the base class, which exposes them as UnitOfWork, Repository
    /// and Mapper.
    /// </summary>
    public EntityService(IUnitOfWork unitOfWork, TRepository repository, IMapper mapper)
        : base(unitOfWork, repository, mapper)
    {
    }

    #region single entity

    /// <summary>
    /// Plain forwarders: each result, including whatever the repository returns for a missing id,
    /// is passed back unchanged.
    /// </summary>
    public bool Any(TId id) => Repository.Any(id);
    public TEntity FirstOrDefault(TId id) => Repository.FirstOrDefault(id);
    public TEntity SingleOrDefault(TId id) => Repository.SingleOrDefault(id);

    public Task<bool> AnyAsync(TId id, CancellationToken cancellationToken = default) => Repository.AnyAsync(id, cancellationToken);
    public Task<TEntity> FirstOrDefaultAsync(TId id, CancellationToken cancellationToken = default) => Repository.FirstOrDefaultAsync(id, cancellationToken);
    /// <summary>
    /// This and FirstOrDefaultAsync&lt;T&gt;(TId) are virtual, but the other read overloads call
    /// the repository directly. Overriding one therefore changes neither them nor the re-reads
    /// inside the commands.
    /// </summary>
    public virtual Task<TEntity> SingleOrDefaultAsync(TId id, CancellationToken cancellationToken = default) => Repository.SingleOrDefaultAsync(id, cancellationToken);

    /// <summary>
    /// The T overloads return a projection of the entity rather than the entity, and the parameters
    /// object is forwarded to the repository for that mapping.
    /// </summary>
    public T FirstOrDefault<T>(TId id) => Repository.FirstOrDefault<T>(id);
    public T FirstOrDefault<T>(TId id, object parameters) => Repository.FirstOrDefault<T>(id, parameters);
    public T SingleOrDefault<T>(TId id) => Repository.SingleOrDefault<T>(id);
    public T SingleOrDefault<T>(TId id, object parameters) => Repository.SingleOrDefault<T>(id, parameters);

    public virtual Task<T> FirstOrDefaultAsync<T>(TId id, CancellationToken cancellationToken = default) => Repository.FirstOrDefaultAsync<T>(id, cancellationToken);
    public Task<T> FirstOrDefaultAsync<T>(TId id, object parameters, CancellationToken cancellationToken = default) => Repository.FirstOrDefaultAsync<T>(id, parameters, cancellationToken);
    public Task<T> SingleOrDefaultAsync<T>(TId id, CancellationToken cancellationToken = default) => Repository.SingleOrDefaultAsync<T>(id, cancellationToken);
    public Task<T> SingleOrDefaultAsync<T>(TId id, object parameters, CancellationToken cancellationToken = default) => Repository.SingleOrDefaultAsync<T>(id, parameters, cancellationToken);

    #endregion

    #region lists and arrays

    /// <summary>
    /// The ids overloads narrow the result to the given ids; the others cover the whole set.
    /// </summary>
    public List<TEntity> ToList(IEnumerable<TId> ids) => Repository.ToList(ids);
    public Task<List<TEntity>> ToListAsync(IEnumerable<TId> ids, CancellationToken cancellationToken = default) => Repository.ToListAsync(ids, cancellationToken);
    public List<T> ToList<T>() => Repository.ToList<T>();
    public List<T> ToList<T>(object parameters) => Repository.ToList<T>(parameters);
    public List<T> ToList<T>(IEnumerable<TId> ids) => Repository.ToList<T>(ids);
    public List<T> ToList<T>(IEnumerable<TId> ids, object parameters) => Repository.ToList<T>(ids, parameters);
    public Task<List<T>> ToListAsync<T>(CancellationToken cancellationToken = default) => Repository.ToListAsync<T>(cancellationToken);
    public Task<List<T>> ToListAsync<T>(object parameters, CancellationToken cancellationToken = default) => Repository.ToListAsync<T>(parameters, cancellationToken);
    public Task<List<T>> ToListAsync<T>(IEnumerable<TId> ids, CancellationToken cancellationToken = default) => Repository.ToListAsync<T>(ids, cancellationToken);
    public Task<List<T>> ToListAsync<T>(IEnumerable<TId> ids, object parameters, CancellationToken cancellationToken = default) => Repository.ToListAsync<T>(ids, parameters, cancellationToken);

    public TEntity[] ToArray() => Repository.ToArray();
    public Task<TEntity[]> ToArrayAsync(CancellationToken cancellationToken = default) => Repository.ToArrayAsync(cancellationToken);
    public TEntity[] ToArray(IEnumerable<TId> ids) => Repository.ToArray(ids);
    public Task<TEntity[]> ToArrayAsync(IEnumerable<TId> ids, CancellationToken cancellationToken = default) => Repository.ToArrayAsync(ids, cancellationToken);
    public T[] ToArray<T>() => Repository.ToArray<T>();
    public T[] ToArray<T>(object parameters) => Repository.ToArray<T>(parameters);
    public T[] ToArray<T>(IEnumerable<TId> ids) => Repository.ToArray<T>(ids);
    public T[] ToArray<T>(IEnumerable<TId> ids, object parameters) => Repository.ToArray<T>(ids, parameters);
    public Task<T[]> ToArrayAsync<T>(CancellationToken cancellationToken = default) => Repository.ToArrayAsync<T>(cancellationToken);
    public Task<T[]> ToArrayAsync<T>(object parameters, CancellationToken cancellationToken = default) => Repository.ToArrayAsync<T>(parameters, cancellationToken);
    public Task<T[]> ToArrayAsync<T>(IEnumerable<TId> ids, CancellationToken cancellationToken = default) => Repository.ToArrayAsync<T>(ids, cancellationToken);
    public Task<T[]> ToArrayAsync<T>(IEnumerable<TId> ids, object parameters, CancellationToken cancellationToken = default) => Repository.ToArrayAsync<T>(ids, parameters, cancellationToken);

    #endregion

    #region dictionaries

    /// <summary>
    /// Keyed by the entity id unless a key selector is given, and the TId2 overloads allow a key of
    /// another type.
    /// </summary>
    public Dictionary<TId, TEntity> ToDictionary() => Repository.ToDictionary();
    public Task<Dictionary<TId, TEntity>> ToDictionaryAsync(CancellationToken cancellationToken = default) => Repository.ToDictionaryAsync(cancellationToken);
    public Dictionary<TId, TEntity> ToDictionary(IEnumerable<TId> ids) => Repository.ToDictionary(ids);
    public Task<Dictionary<TId, TEntity>> ToDictionaryAsync(IEnumerable<TId> ids, CancellationToken cancellationToken = default) => Repository.ToDictionaryAsync(ids, cancellationToken);
    public Dictionary<TId2, T> ToDictionary<TId2, T>(Func<T, TId2> keySelector) => Repository.ToDictionary<TId2, T>(keySelector);
    public Dictionary<TId2, T> ToDictionary<TId2, T>(Func<T, TId2> keySelector, object parameters) => Repository.ToDictionary<TId2, T>(keySelector, parameters);
    public Dictionary<TId2, T> ToDictionary<TId2, T>(Func<T, TId2> keySelector, IEnumerable<TId> ids) => Repository.ToDictionary<TId2, T>(keySelector, ids);
    public Dictionary<TId2, T> ToDictionary<TId2, T>(Func<T, TId2> keySelector, IEnumerable<TId> ids, object parameters) => Repository.ToDictionary<TId2, T>(keySelector, ids, parameters);
    public Dictionary<TId, T> ToDictionary<T>(Func<T, TId> keySelector) => Repository.ToDictionary<T>(keySelector);
    public Dictionary<TId, T> ToDictionary<T>(Func<T, TId> keySelector, object parameters) => Repository.ToDictionary<T>(keySelector, parameters);
    public Dictionary<TId, T> ToDictionary<T>(Func<T, TId> keySelector, IEnumerable<TId> ids) => Repository.ToDictionary<T>(keySelector, ids);
    public Dictionary<TId, T> ToDictionary<T>(Func<T, TId> keySelector, IEnumerable<TId> ids, object parameters) => Repository.ToDictionary<T>(keySelector, ids, parameters);

    /// <summary>
    /// These overloads need no selector because T itself carries an id through
    /// IIdentifiable&lt;TId&gt;.
    /// </summary>
    public Dictionary<TId, T> ToDictionary<T>() where T : IIdentifiable<TId> => Repository.ToDictionary<T>();
    public Dictionary<TId, T> ToDictionary<T>(object parameters) where T : IIdentifiable<TId> => Repository.ToDictionary<T>(parameters);
    public Dictionary<TId, T> ToDictionary<T>(IEnumerable<TId> ids) where T : IIdentifiable<TId> => Repository.ToDictionary<T>(ids);
    public Dictionary<TId, T> ToDictionary<T>(IEnumerable<TId> ids, object parameters) where T : IIdentifiable<TId> => Repository.ToDictionary<T>(ids, parameters);
    public Task<Dictionary<TId, T>> ToDictionaryAsync<T>(CancellationToken cancellationToken = default) where T : IIdentifiable<TId> => Repository.ToDictionaryAsync<T>(cancellationToken);
    public Task<Dictionary<TId, T>> ToDictionaryAsync<T>(object parameters, CancellationToken cancellationToken = default) where T : IIdentifiable<TId> => Repository.ToDictionaryAsync<T>(parameters, cancellationToken);
    public Task<Dictionary<TId, T>> ToDictionaryAsync<T>(IEnumerable<TId> ids, CancellationToken cancellationToken = default) where T : IIdentifiable<TId> => Repository.ToDictionaryAsync<T>(ids, cancellationToken);
    public Task<Dictionary<TId, T>> ToDictionaryAsync<T>(IEnumerable<TId> ids, object parameters, CancellationToken cancellationToken = default) where T : IIdentifiable<TId> => Repository.ToDictionaryAsync<T>(ids, parameters, cancellationToken);

    #endregion

    #region commands

    /// <summary>
    /// Forwards with parameters set to null for the read-back.
    /// </summary>
    public Task<T> InsertAsync<T>(object bindingModel, CancellationToken cancellationToken = default) => InsertAsync<T>(bindingModel, null, cancellationToken);

    public async Task<T> InsertAsync<T>(object bindingModel, object parameters, CancellationToken cancellationToken = default)
    {
        // Maps the binding model onto a new entity. entity.Id is read only after the insert, so a
        // key filled in during the insert is the one used to read the row back as T.
        var entity = Mapper.Map<TEntity>(bindingModel);
        await InsertAsync(entity, cancellationToken);
        return await Repository.FirstOrDefaultAsync<T>(entity.Id, parameters, cancellationToken);
    }

    public async Task<TEntity> UpdateAsync(TId id, object bindingModel, CancellationToken cancellationToken = default)
    {
        // Loads the entity by id and checks it before Mapper.Map(source, destination) copies the
        // binding model onto it in place.
        var entity = await Repository.FirstOrDefaultAsync(id, cancellationToken);
        EnsureEntityNotNull(entity, id);
        Mapper.Map(bindingModel, entity);
        await UpdateAsync(entity, cancellationToken);
        // Returns the updated entity object itself, not a fresh read.
        return entity;
    }

    public Task<T> UpdateAsync<T>(TId id, object bindingModel, CancellationToken cancellationToken = default) => UpdateAsync<T>(id, bindingModel, null, cancellationToken);

    public async Task<T> UpdateAsync<T>(TId id, object bindingModel, object parameters, CancellationToken cancellationToken = default)
    {
        // Runs the full update by id, then reads the row a second time, projected to T.
        await UpdateAsync(id, bindingModel, cancellationToken);
        return await Repository.FirstOrDefaultAsync<T>(id, parameters, cancellationToken);
    }

    public Task<T> UpdateAsync<T>(object bindingModel, TEntity entity, CancellationToken cancellationToken = default) => UpdateAsync<T>(bindingModel, entity, null, cancellationToken);

    /// <summary>
    /// For callers that already hold the entity: no lookup or existence check is made before
    /// mapping onto it.
    /// </summary>
    public async Task<T> UpdateAsync<T>(object bindingModel, TEntity entity, object parameters, CancellationToken cancellationToken = default)
    {
        Mapper.Map(bindingModel, entity);
        await UpdateAsync(entity, cancellationToken);
        // Reads back by entity.Id after saving, so the T returned reflects the stored row.
        return await Repository.FirstOrDefaultAsync<T>(entity.Id, parameters, cancellationToken);
    }

    public void Delete(TId id)
    {
        // Commits right after the repository call, so the delete is saved within the same call.
        Repository.Delete(id);
        UnitOfWork.Commit();
    }

    public async Task DeleteAsync(TId id, CancellationToken cancellationToken = default)
    {
        await Repository.DeleteAsync(id, cancellationToken);
        await UnitOfWork.CommitAsync(cancellationToken);
    }

    public void DeleteAll(IEnumerable<TId> ids)
    {
        Repository.DeleteAll(ids);
        UnitOfWork.Commit();
    }

    /// <summary>
    /// Same order as DeleteAsync: repository first, then commit, each awaited in turn with the same
    /// token.
    /// </summary>
    public async Task DeleteAllAsync(IEnumerable<TId> ids, CancellationToken cancellationToken = default)
    {
        await Repository.DeleteAllAsync(ids, cancellationToken);
        await UnitOfWork.CommitAsync(cancellationToken);
    }

    public void Clear()
    {
        // Repository.Clear is asynchronous. GetAwaiter().GetResult() blocks until it finishes, and
        // any failure is rethrown directly rather than wrapped in an AggregateException, before
        // the commit runs.
        Repository.Clear().GetAwaiter().GetResult();
        UnitOfWork.Commit();
    }

    #endregion
}
