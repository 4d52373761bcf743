/*
 * Reads Contact rows through the generic Repository base, filtering on the Deleted and IsDirty
 * flags and returning lists of T built by the base AsQueryableAsync with the caller's mapper
 * parameters. Each query method builds a predicate expression, passes it to AsQueryableAsync and
 * materialises the result with ToListAsync, so the filter runs in the database. Clear deletes
 * every contact with raw SQL.
 */
using AutoMapper;
using Quaritro.Persistence.Helpers;
using Quaritro.Persistence.Repositories;
using Microsoft.EntityFrameworkCore;
using Postcard.Mobile.Data.Entities;
using Postcard.Mobile.Data.Repositories.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;

namespace Postcard.Mobile.Data.Repositories {
    public class ContactRepository : Repository<string, Contact>, IContactRepository {
        public ContactRepository(DbContext context, IConfigurationProvider mappingConfigurationProvider) : base(context, mappingConfigurationProvider) {
        }

        #region Protected properties

        /// <summary>
        /// Adds City and Country to the queries the base builds with this hook, so those
        /// navigations are loaded along with each contact.
        /// </summary>
        protected override Func<IQueryable<Contact>, IQueryable<Contact>> DefaultIncludesAdapter =>
            q => q.Include(c => c.City)
                 .Include(c => c.Country);

        #endregion

        #region IContactRepository implementation

        public Task<List<T>> GetAllAsync<T>(object mapperParameters, CancellationToken cancellationToken) {
            return AsQueryableAsync<T>(mapperParameters).ToListAsync(cancellationToken);
        }

        public Task<List<T>> GetAllByDeletedAsync<T>(bool deleted, object mapperParameters, CancellationToken cancellationToken) {
            return AsQueryableAsync<T>(ByDeletedExpression(deleted), mapperParameters).ToListAsync(cancellationToken);
        }

        public Task<List<T>> GetAllByIsDirtyAsync<T>(bool isDirty, object mapperParameters, CancellationToken cancellationToken) {
            return AsQueryableAsync<T>(ByIsDirtyExpression(isDirty), mapperParameters).ToListAsync(cancellationToken);
        }

        /// <summary>
        /// Both flags are applied together through the And extension; for example, deleted false
        /// and isDirty true keeps only rows whose Deleted is false and whose IsDirty is true.
        /// </summary>
        public Task<List<T>> GetAllAsync<T>(bool deleted, bool isDirty, object mapperParameters, CancellationToken cancellationToken) {
            Expression<Func<Contact, bool>> byDeleted = c => c.Deleted == deleted;
            Expression<Func<Contact, bool>> byIsDirty = c => c.IsDirty == isDirty;

            return AsQueryableAsync<T>(byDeleted.And(byIsDirty), mapperParameters).ToListAsync(cancellationToken);
        }

        #endregion
        #region Repository overrides

        public override Task Clear(CancellationToken cancellationToken) {
            // Runs synchronously and removes all rows whatever their flags; the token is not used,
            // and entities the context already tracks are not updated by this raw statement.
            Context.Database.ExecuteSqlRaw("DELETE FROM Contacts");
            return Task.CompletedTask;
        }

        #endregion

        #region Private methods

        private Expression<Func<Contact, bool>> ByDeletedExpression(bool deleted) =>
            c => c.Deleted == deleted;

        private Expression<Func<Contact, bool>> ByIsDirtyExpression(bool isDirty) =>
            c => c.IsDirty == isDirty;

        #endregion
    }
}
