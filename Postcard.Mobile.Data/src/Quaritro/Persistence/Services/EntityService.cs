using System.Linq.Expressions;

using AutoMapper;

using Quaritro.Persistence.Helpers;
using Quaritro.Persistence.Repositories;
using Quaritro.Persistence.UnitOfWorks;

namespace Quaritro.Persistence.Services;

/// <summary>
/// Provides a base implementation for managing entities of a specific type, including common CRUD operations and
/// unit-of-work integration.
/// </summary>
/// <typeparam name="TEntity">
/// The type of the entity managed by this service. Must be a reference type.
/// </typeparam>
/// <typeparam name="TRepository">
/// The type of the repository used to access entities. Must implement <see cref="IRepository{TEntity}"/>.
/// </typeparam>
public class EntityService<TEntity, TRepository> : IEntityService<TEntity>
    where TEntity : class
    where TRepository : IRepository<TEntity>
{
    /// <summary>
    /// The unitOfWork instance.
    /// </summary>
    protected readonly IUnitOfWork UnitOfWork;

    /// <summary>
    /// The repository instance.
    /// </summary>
    protected readonly TRepository Repository;

    /// <summary>
    /// The mapper instance.
    /// </summary>
    protected readonly IMapper Mapper;

    /// <summary>
    /// Initializes a new instance of the <see cref="EntityService{TEntity, TRepository}"/> class.
    /// </summary>
    /// <param name="unitOfWork">The unit-of-work instance.</param>
    /// <param name="repository">The repository instance.</param>
    /// <param name="mapper">The mapper instance.</param>
    public EntityService(IUnitOfWork unitOfWork, TRepository repository, IMapper mapper)
    {
        if (unitOfWork == null)
            throw new ArgumentNullException(nameof(unitOfWork));
        if (repository == null)
            throw new ArgumentNullException(nameof(repository));
        if (mapper == null)
            throw new ArgumentNullException(nameof(mapper));

        UnitOfWork = unitOfWork;
        Repository = repository;
        Mapper = mapper;
    }

    /// <summary>
    /// Ensures the entity is not null.
    /// </summary>
    /// <typeparam name="TEntity">The type of the entity.</typeparam>
    /// <typeparam name="TId">The type of the identifier.</typeparam>
    /// <param name="entity">The entity.</param>
    /// <param name="id">The identifier.</param>
    public void EnsureEntityNotNull<TEntity, TId>(TEntity? entity, TId id)
    {
        EntitiesExceptionsHelper.EnsureEntityNotNull(entity, id);
    }

    /// <summary>
    /// Ensures the entities are not null.
    /// </summary>
    /// <typeparam name="TEntity">The type of the entity.</typeparam>
    /// <typeparam name="TId">The type of the identifier.</typeparam>
    /// <param name="entities">The entities.</param>
    /// <param name="ids">The ids.</param>
    public void EnsureEntitiesNotNull<TEntity, TId>(Dictionary<TId, TEntity> entities, params TId[] ids)
    {
        EntitiesExceptionsHelper.EnsureEntitiesNotNull(entities, ids);
    }

    /// <summary>
    /// Ensures the entities are not null.
    /// </summary>
    /// <typeparam name="TEntity">The type of the entity.</typeparam>
    /// <typeparam name="TId">The type of the identifier.</typeparam>
    /// <param name="entities">The entities.</param>
    /// <param name="ids">The ids.</param>
    public void EnsureEntitiesNotNull<TEntity, TId>(IEnumerable<TEntity> entities, params TId[] ids)
    {
        EntitiesExceptionsHelper.EnsureEntityNotNull(entities, ids);
    }

    #region overrides

    /// <summary>
    /// IEnumerable.GetEnumerator implementation.
    /// </summary>
    /// <returns>The enumerable.</returns>
    public IEnumerator<TEntity> GetEnumerator()
    {
        return Repository.GetEnumerator();
    }

    /// <summary>
    /// IEnumerable.GetEnumerator implementation.
    /// </summary>
    /// <returns>The enumerable.</returns>
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return Repository.GetEnumerator();
    }

    /// <summary>
    /// IQueryable.ElementType implementation.
    /// </summary>
    public Type ElementType => Repository.ElementType;

    /// <summary>
    /// IQueryable.Expression implementation.
    /// </summary>
    public Expression Expression => Repository.Expression;

    /// <summary>
    /// IQueryable.Provider implementation.
    /// </summary>
    public IQueryProvider Provider => Repository.Provider;

    /// <summary>
    /// IEntityService.AsQueryable implementation.
    /// </summary>
    /// <typeparam name="T">The type of entity.</typeparam>
    /// <returns>The queryable.</returns>
    public IQueryable<T> AsQueryable<T>()
    {
        return Repository.AsQueryableAsync<T>();
    }

    /// <summary>
    /// IEntityService.AsQueryable implementation.
    /// </summary>
    /// <typeparam name="T">The type of entity.</typeparam>
    /// <param name="parameters">The model parameters.</param>
    /// <returns>The queryable.</returns>
    public IQueryable<T> AsQueryable<T>(object parameters)
    {
        return Repository.AsQueryableAsync<T>(parameters);
    }

    #endregion

    #region IEntityService<TEntity> implementation

    /// <inheritdoc />
    public Task InsertAsync(TEntity entity, CancellationToken cancellationToken)
    {
        return InsertAllAsync(new[] { entity }, cancellationToken);
    }

    /// <inheritdoc />
    public Task InsertAllAsync(IEnumerable<TEntity> entities, CancellationToken cancellationToken)
    {
        Repository.InsertAll(entities);

        return UnitOfWork.CommitAsync(cancellationToken);
    }

    /// <inheritdoc />
    public Task UpdateAsync(TEntity entity, CancellationToken cancellationToken)
    {
        return UpdateAllAsync(new[] { entity }.AsEnumerable(), cancellationToken);
    }

    /// <inheritdoc />
    public Task UpdateAllAsync(IEnumerable<TEntity> entities, CancellationToken cancellationToken)
    {
        Repository.UpdateAll(entities);

        return UnitOfWork.CommitAsync(cancellationToken);
    }

    /// <inheritdoc />
    public Task DeleteAsync(TEntity entity, CancellationToken cancellationToken)
    {
        return DeleteAllAsync(new[] { entity }, cancellationToken);
    }

    /// <inheritdoc />
    public Task DeleteAllAsync(IEnumerable<TEntity> entities, CancellationToken cancellationToken)
    {
        Repository.DeleteAll(entities);

        return UnitOfWork.CommitAsync(cancellationToken);
    }

    #endregion
}
