/*
 * Wraps one EF Core DbSet as a generic repository that is itself an IQueryable, so LINQ written
 * against the repository runs against that set. Reads start either from DefaultQueryable, which is
 * the set passed through the includes adapter, or from AsQueryable/AsSingleQueryable, which also
 * apply the optional sort and, for single-row lookups, extra includes. Overloads then add a
 * filter, an AutoMapper projection to a type T (optionally with projection parameters) and a
 * terminal call such as ToList, ToArray or their async forms. Write methods only stage adds,
 * removes and updates in the context's change tracker; nothing is saved here.
 */
using System.Linq.Expressions;
using AutoMapper;
using AutoMapper.QueryableExtensions;
using Microsoft.EntityFrameworkCore;

namespace Quaritro.Persistence.Repositories
{

        public class Repository<TEntity> : IRepository<TEntity>, IQueryable<TEntity>
       where TEntity : class
        {
            /// <summary>
            /// AutoMapper configuration that every ProjectTo call in this class reads to build its
            /// projection expression.
            /// </summary>
            protected readonly IConfigurationProvider MappingConfigurationProvider;
            public DbContext Context { get; }
            protected readonly DbSet<TEntity> Entities;

            public Repository(DbContext context, IConfigurationProvider mappingConfigurationProvider)
            {
                if (context == null)
                    throw new ArgumentNullException(nameof(context));
                this.Context = context;
                MappingConfigurationProvider = mappingConfigurationProvider;
                // The set is resolved once here and reused by every read and write in the class.
                this.Entities = context.Set<TEntity>();
                if (Entities == null)
                    throw new ArgumentNullException(nameof(context), "No set of entity with type '" + typeof(TEntity).FullName + "' found in context.");
            }

            #region QUERYING

            #region Queryable

            /// <summary>
            /// Hook for subclasses to add Include calls to every query; the default returns the
            /// query unchanged.
            /// </summary>
            protected virtual Func<IQueryable<TEntity>, IQueryable<TEntity>> DefaultIncludesAdapter
            {
                get { return (q) => q; }
            }

            /// <summary>
            /// Queryable.AsQueryable(this) returns the repository itself, since it already
            /// implements IQueryable&lt;TEntity&gt;, and its Expression comes from
            /// DefaultQueryable, so the includes adapter here runs on a query that has already been
            /// through it once. The sort is applied only here and in AsSingleQueryable, so the
            /// filtered overloads come back ordered while ToList(), ToArray() and the other
            /// DefaultQueryable-based calls do not.
            /// </summary>
            protected IQueryable<TEntity> AsQueryable()
            {
                IQueryable<TEntity> queryable = DefaultIncludesAdapter(Queryable.AsQueryable<TEntity>(this));
                if (DefaultSortAdapter != null)
                    queryable = DefaultSortAdapter(queryable);
                return queryable;
            }

            /// <summary>
            /// Extra includes used only by single-row lookups (FirstOrDefaultAsync,
            /// SingleOrDefaultAsync), layered on top of DefaultIncludesAdapter.
            /// </summary>
            protected virtual Func<IQueryable<TEntity>, IQueryable<TEntity>> DefaultIncludesAdapterForSingleOrFirst
            {
                get { return (q) => q; }
            }

            /// <summary>
            /// Applies the general includes, then the single-row includes, then the sort; this is
            /// the query from which FirstOrDefaultAsync picks its first row.
            /// </summary>
            protected IQueryable<TEntity> AsSingleQueryable()
            {
                IQueryable<TEntity> queryable = DefaultIncludesAdapterForSingleOrFirst(DefaultIncludesAdapter(Queryable.AsQueryable<TEntity>(this)));
                if (DefaultSortAdapter != null)
                    queryable = DefaultSortAdapter(queryable);
                return queryable;
            }
            
            /// <summary>
            /// ProjectTo turns the mapping into part of the SQL select, so only the columns T needs
            /// are read instead of whole entities being loaded and mapped afterwards.
            /// </summary>
            public IQueryable<T> AsQueryable<T>()
            {
                return AsQueryable().ProjectTo<T>(this.MappingConfigurationProvider);
            }
            
            /// <summary>
            /// parameters supplies values for parameterized mapping expressions in the
            /// configuration, matched by property name, e.g. an anonymous object such as new {
            /// userId = 5 }.
            /// </summary>
            public IQueryable<T> AsQueryable<T>(object parameters)
            {
                return AsQueryable().ProjectTo<T>(this.MappingConfigurationProvider, parameters);
            }

            /// <summary>
            /// The adapter receives the included, sorted query and may add any operators, but must
            /// return a query of the same element type.
            /// </summary>
            protected IQueryable<TEntity> AsQueryable(Func<IQueryable<TEntity>, IQueryable<TEntity>> queryAdapter)
            {
                return queryAdapter(AsQueryable());
            }

            protected IQueryable<T> AsQueryable<T>(Func<IQueryable<TEntity>, IQueryable<TEntity>> queryAdapter)
            {
                return queryAdapter(AsQueryable()).ProjectTo<T>(this.MappingConfigurationProvider);
            }
            
            protected IQueryable<T> AsQueryable<T>(Func<IQueryable<TEntity>, IQueryable<TEntity>> queryAdapter, object parameters)
            {
                return queryAdapter(AsQueryable()).ProjectTo<T>(this.MappingConfigurationProvider, parameters);
            }
            
            /// <summary>
            /// The filter is added after the default sort, so matching rows keep that order.
            /// </summary>
            protected IQueryable<TEntity> AsQueryable(Expression<Func<TEntity, bool>> whereClause)
            {
                return AsQueryable(q => q.Where(whereClause));
            }

            protected IQueryable<T> AsQueryable<T>(Expression<Func<TEntity, bool>> whereClause)
            {
                return AsQueryable<T>(q => q.Where(whereClause));
            }

            protected IQueryable<T> AsQueryable<T>(Expression<Func<TEntity, bool>> whereClause, object parameters)
            {
                return AsQueryable<T>(q => q.Where(whereClause), parameters);
            }

            /// <summary>
            /// Same query as AsQueryable&lt;T&gt;(); nothing runs here, and the caller's terminal
            /// operator, for example ToListAsync, decides whether execution is asynchronous.
            /// </summary>
            public IQueryable<T> AsQueryableAsync<T>()
            {
                return AsQueryable().ProjectTo<T>(this.MappingConfigurationProvider);
            }
            
            public IQueryable<T> AsQueryableAsync<T>( object parameters)
            {
                return AsQueryable().ProjectTo<T>(this.MappingConfigurationProvider, parameters);
            }

            protected IQueryable<T> AsQueryableAsync<T>(Func<IQueryable<TEntity>, IQueryable<TEntity>> queryAdapter)
            {
                return queryAdapter(AsQueryable()).ProjectTo<T>(this.MappingConfigurationProvider);
            }
            
            protected IQueryable<T> AsQueryableAsync<T>(Func<IQueryable<TEntity>, IQueryable<TEntity>> queryAdapter, object parameters)
            {
                return queryAdapter(AsQueryable()).ProjectTo<T>(this.MappingConfigurationProvider, parameters);
            }
            
            protected IQueryable<T> AsQueryableAsync<T>(Expression<Func<TEntity, bool>> whereClause)
            {
                return AsQueryableAsync<T>(q => q.Where(whereClause));
            }

            protected IQueryable<T> AsQueryableAsync<T>(Expression<Func<TEntity, bool>> whereClause, object parameters)
            {
                return AsQueryableAsync<T>(q => q.Where(whereClause),parameters);
            }

            #endregion
            
            #region Default

            /// <summary>
            /// Applies only the single-row includes to the raw set, skipping DefaultIncludesAdapter
            /// and the sort.
            /// </summary>
            protected IQueryable<TEntity> DefaultSingleQueryable()
            {
                return DefaultIncludesAdapterForSingleOrFirst(Entities);
            }

            /// <summary>
            /// Starts from the raw set rather than the repository itself, so the includes adapter
            /// runs once and no sort is applied; this is also the source of the repository's own
            /// IQueryable members.
            /// </summary>
            protected IQueryable<TEntity> DefaultQueryable()
            {
                return DefaultIncludesAdapter(Entities);
            }

            protected IQueryable<T> DefaultQueryable<T>()
            {
                return DefaultQueryable().ProjectTo<T>(this.MappingConfigurationProvider);
            }
            
            protected IQueryable<T> DefaultQueryable<T>(object parameters)
            {
                return DefaultQueryable().ProjectTo<T>(this.MappingConfigurationProvider, parameters);
            }

            /// <summary>
            /// Same query as DefaultQueryable&lt;T&gt;(); the Async suffix only marks it for use
            /// with an async terminal call.
            /// </summary>
            protected IQueryable<T> DefaultQueryableAsync<T>()
            {
                return DefaultQueryable().ProjectTo<T>(this.MappingConfigurationProvider);
            }

            protected IQueryable<T> DefaultQueryableAsync<T>(object parameters)
            {
                return DefaultQueryable().ProjectTo<T>(this.MappingConfigurationProvider, parameters);
            }

            #endregion

            #region FirstOrDefault

            /// <summary>
            /// With a DefaultSortAdapter the first row follows that order; without one, whichever
            /// matching row the database returns first is taken. Returns null when no row matches.
            /// </summary>
            protected Task<TEntity?> FirstOrDefaultAsync(Expression<Func<TEntity, bool>> whereClause,
                CancellationToken cancellationToken)
            {
                return AsSingleQueryable().Where(whereClause).FirstOrDefaultAsync(cancellationToken);
            }

            #endregion

            #region SingleOrDefault

            /// <summary>
            /// Returns null when nothing matches and throws InvalidOperationException when two or
            /// more rows match.
            /// </summary>
            protected virtual Task<TEntity?> SingleOrDefaultAsync(Expression<Func<TEntity, bool>> whereClause,
                CancellationToken cancellationToken)
            {
                return AsSingleQueryable().Where(whereClause).SingleOrDefaultAsync(cancellationToken);
            }

            #endregion

            #region ToList

            /// <summary>
            /// Unfiltered and unsorted, because DefaultQueryable applies only the includes adapter.
            /// </summary>
            public List<TEntity> ToList()
            {
                return DefaultQueryable().ToList();
            }

            public Task<List<TEntity>> ToListAsync(CancellationToken cancellationToken)
            {
                return DefaultQueryable().ToListAsync(cancellationToken);
            }

            /// <summary>
            /// Unlike the parameterless ToListAsync, this goes through AsQueryable, so the default
            /// sort applies to the filtered rows.
            /// </summary>
            protected Task<List<TEntity>> ToListAsync(Expression<Func<TEntity, bool>> whereClause, CancellationToken cancellationToken)
            {
                return AsQueryable(whereClause).ToListAsync(cancellationToken);
            }

            public virtual Task<List<T?>> ToListAsync<T>(CancellationToken cancellationToken)
            {
                return DefaultQueryableAsync<T>().ToListAsync(cancellationToken);
            }

            public virtual Task<List<T?>> ToListAsync<T>(object? parameters, CancellationToken cancellationToken)
            {
                return DefaultQueryableAsync<T>(parameters).ToListAsync(cancellationToken);
            }

            protected Task<List<T?>> ToListAsync<T>(Expression<Func<TEntity, bool>> whereClause, CancellationToken cancellationToken)
            {
                return AsQueryableAsync<T>(whereClause).ToListAsync(cancellationToken);
            }
            
            protected Task<List<T?>> ToListAsync<T>(Expression<Func<TEntity, bool>> whereClause, object? parameters, CancellationToken cancellationToken)
            {
                return AsQueryableAsync<T>(whereClause, parameters).ToListAsync(cancellationToken);
            }

            public List<T?> ToList<T>()
            {
                return DefaultQueryable<T>().ToList();
            }

            public List<T?> ToList<T>(object parameters)
            {
                return DefaultQueryable<T>(parameters).ToList();
            }

            protected List<T?> ToList<T>(Expression<Func<TEntity, bool>> whereClause)
            {
                return AsQueryable<T>(whereClause).ToList();
            }
            
            protected List<T?> ToList<T>(Expression<Func<TEntity, bool>> whereClause, object parameters)
            {
                return AsQueryable<T>(whereClause, parameters).ToList();
            }

            #endregion

            #region ToArray

            public T[] ToArray<T>()
            {
                return DefaultQueryable<T>().ToArray();
            }

            public T[] ToArray<T>(object parameters)
            {
                return DefaultQueryable<T>(parameters).ToArray();
            }

            protected T[] ToArray<T>(Expression<Func<TEntity, bool>> whereClause)
            {
                return AsQueryable<T>(whereClause).ToArray();
            }

            protected T[] ToArray<T>(Expression<Func<TEntity, bool>> whereClause, object parameters)
            {
                return AsQueryable<T>(whereClause, parameters).ToArray();
            }

            public TEntity[] ToArray()
            {
                return DefaultQueryable().ToArray();
            }

            public Task<TEntity[]> ToArrayAsync(CancellationToken cancellationToken)
            {
                return DefaultQueryable().ToArrayAsync(cancellationToken);
            }

            public Task<T[]> ToArrayAsync<T>(CancellationToken cancellationToken)
            {
                return DefaultQueryableAsync<T>().ToArrayAsync(cancellationToken);
            }

            public Task<T[]> ToArrayAsync<T>(object parameters, CancellationToken cancellationToken)
            {
                return DefaultQueryableAsync<T>(parameters).ToArrayAsync(cancellationToken);
            }

            protected Task<T[]> ToArrayAsync<T>(Expression<Func<TEntity, bool>> whereClause, CancellationToken cancellationToken)
            {
                return AsQueryableAsync<T>(whereClause).ToArrayAsync(cancellationToken);
            }

            protected Task<T[]> ToArrayAsync<T>(Expression<Func<TEntity, bool>> whereClause, object parameters,
                CancellationToken cancellationToken)
            {
                return AsQueryableAsync<T>(whereClause, parameters).ToArrayAsync(cancellationToken);
            }
            #endregion
            #endregion

            #region COMMANDS

            /// <summary>
            /// Remove marks the entity Deleted in the change tracker; the row is deleted only when
            /// SaveChanges runs on this context.
            /// </summary>
            public void Delete(TEntity entity)
            {
                Entities.Remove(entity);
            }

            public void DeleteAll(IEnumerable<TEntity> entities)
            {
                Entities.RemoveRange(entities);
            }
            
            public void Insert(TEntity entity)
            {
                Entities.Add(entity);
            }

            public void InsertAll(IEnumerable<TEntity> entities)
            {
                Entities.AddRange(entities);
            }

            /// <summary>
            /// AddRangeAsync only begins tracking the entities as Added; like Insert, it writes
            /// nothing until SaveChanges.
            /// </summary>
            public Task InsertAllAsync(IEnumerable<TEntity> entities)
            {
                return Entities.AddRangeAsync(entities);
            }
            
            /// <summary>
            /// Goes through the context rather than the set; Update attaches the entity and marks
            /// it Modified, so all of its properties are written on save, not only changed ones.
            /// </summary>
            public void Update(TEntity entity)
            {
                Context.Update(entity);
            }

            /// <summary>
            /// Calls Update once per entity in enumeration order; an empty sequence does nothing.
            /// </summary>
            public void UpdateAll(IEnumerable<TEntity> entities)
            {
                foreach (var trip in entities)
                    Update(trip);
            }
            #endregion
            #region HELPERS

            /// <summary>
            /// Folds the include expressions onto the query one at a time, e.g. [x =&gt; x.A, x
            /// =&gt; x.B] gives query.Include(x =&gt; x.A).Include(x =&gt; x.B); an empty list
            /// returns the query unchanged. Being static and protected, it can be called from an
            /// includes adapter override.
            /// </summary>
            protected static IQueryable<TEntity> PerformInclusions(IEnumerable<Expression<Func<TEntity, object>>> includeProperties, IQueryable<TEntity> query)
            {
                return includeProperties
                    .Aggregate(query, (current, includeProperty) => current.Include(includeProperty));
            }
            
            #endregion

            /// <summary>
            /// Enumerating the repository directly runs DefaultQueryable, loading every row of the
            /// set with its default includes.
            /// </summary>
            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
            public IEnumerator<TEntity> GetEnumerator() => this.DefaultQueryable().GetEnumerator();

            Type IQueryable.ElementType => this.DefaultQueryable().ElementType;
            /// <summary>
            /// Expression and Provider are taken from DefaultQueryable, so any LINQ operator
            /// applied to the repository is composed onto the included set and executed by EF
            /// Core's query provider.
            /// </summary>
            public Expression Expression => this.DefaultQueryable().Expression;
            public IQueryProvider Provider => this.DefaultQueryable().Provider;

            /// <summary>
            /// Null by default, meaning no ordering; when overridden, AsQueryable and
            /// AsSingleQueryable apply it after the includes.
            /// </summary>
            protected virtual Func<IQueryable<TEntity>, IOrderedQueryable<TEntity>>? DefaultSortAdapter
            {
                get { return null;}
            }
            
            /// <summary>
            /// Projects TEntity to TEntity through AutoMapper, so the mapping configuration needs a
            /// map from the entity type to itself; AsNoTracking keeps the returned objects out of
            /// the change tracker.
            /// </summary>
            public Task<List<TEntity>> ToListAsNoTrackingAsync(
                CancellationToken cancellationToken = default)
            {
                return DefaultQueryableAsync<TEntity>()
                    .AsNoTracking()
                    .ToListAsync(cancellationToken);
            }
        }
}
