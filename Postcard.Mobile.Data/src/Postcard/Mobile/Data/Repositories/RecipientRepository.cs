/*
 * Reads Recipient rows through the generic Repository base, filtering on the Deleted flag and
 * returning lists of T from AsQueryableAsync. The shorter GetAllAsync overloads chain into the
 * flagged one with deleted false, so by default only live recipients are returned. Clear removes
 * every row with raw SQL.
 */
using AutoMapper;
using Quaritro.Persistence.Repositories;
using Microsoft.EntityFrameworkCore;
using Postcard.Mobile.Data.Entities;
using Postcard.Mobile.Data.Repositories.Interfaces;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;

namespace Postcard.Mobile.Data.Repositories {
    public class RecipientRepository : Repository<int, Recipient>, IRecipientRepository {
        public RecipientRepository(DbContext context, IConfigurationProvider mappingConfigurationProvider) : base(context, mappingConfigurationProvider) {
        }

        #region Protected properties

        /// <summary>
        /// Brings City and Country into the queries the base builds with this hook.
        /// </summary>
        protected override Func<IQueryable<Recipient>, IQueryable<Recipient>> DefaultIncludesAdapter =>
            q => q.Include(r => r.City).Include(r => r.Country);

        #endregion

        #region RecipientRepository interface

        public Task<List<T>> GetAllAsync<T>(bool deleted, object mapperParameters, CancellationToken cancellationToken) {
            return AsQueryableAsync<T>(ByDeletedExpression(deleted), mapperParameters).ToListAsync(cancellationToken);
        }

        #endregion

        #region Repository overrides

        /// <summary>
        /// Marked so the debugger steps over it, since it only forwards with deleted false.
        /// </summary>
        [DebuggerStepThrough]
        public Task<List<T>> GetAllAsync<T>(object mapperParameters, CancellationToken cancellationToken) {
            return GetAllAsync<T>(false, mapperParameters, cancellationToken);
        }

        [DebuggerStepThrough]
        public Task<List<T>> GetAllAsync<T>(CancellationToken cancellationToken) {
            // Passes null mapper parameters along with deleted false.
            return GetAllAsync<T>(false, default, cancellationToken);
        }

        public override Task Clear(CancellationToken cancellationToken) {
            // Deletes all recipients synchronously, including live ones; the token is unused, and
            // tracked entities are not updated.
            Context.Database.ExecuteSqlRaw("DELETE FROM Recipients");

            return Task.CompletedTask;
        }

        #endregion
        #region Private methods

        private Expression<Func<Recipient, bool>> ByDeletedExpression(bool deleted) => r => r.Deleted == deleted;
        #endregion
    }
}
