/*
 * Queries Country rows through the generic Repository base by deleted flag, by country code, and
 * by name in any of six languages. List methods either project to T through AsQueryableAsync with
 * mapping parameters or return Country entities from the base ToListAsync. Single lookups use
 * AsSingleQueryable or AsQueryableAsync with FirstOrDefaultAsync and yield null when nothing
 * matches. All deleted filtering goes through FilterDeletedExpression.
 */
using AutoMapper;
using Microsoft.EntityFrameworkCore;
using Postcard.Mobile.Data.Entities;
using Quaritro.Persistence.Repositories;
using Postcard.Mobile.Data.Repositories.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;

namespace Postcard.Mobile.Data.Repositories {
    public class CountryRepository : Repository<int, Country>, ICountryRepository {
        public CountryRepository(DbContext context, IConfigurationProvider mappingConfigurationProvider) : base(context, mappingConfigurationProvider) { }

        #region ICountryRepository interface

        /// <summary>
        /// With filteredDeleted true, soft-deleted countries are dropped; with false, every row is
        /// returned, deleted or not.
        /// </summary>
        public async Task<List<T>> ToListAsync<T>(bool filteredDeleted, object mappingParameters, CancellationToken cancellationToken = default(CancellationToken)) {
            List<T> ret = null;

            try {
                ret = await AsQueryableAsync<T>(FilterDeletedExpression(filteredDeleted), mappingParameters).ToListAsync(cancellationToken);
            }
            catch (Exception) {
                throw;
            }

            return ret;
        }

        #endregion

        #region Repository

        /// <summary>
        /// Hard-wires filtering on, so a call through the base signature never returns deleted
        /// countries.
        /// </summary>
        public override Task<List<T>> ToListAsync<T>(object mappingParameters, CancellationToken cancellationToken = default(CancellationToken)) {
            return ToListAsync<T>(true, mappingParameters, cancellationToken);
        }

        #endregion
        #region ICountryRepository

        /// <summary>
        /// Despite the parameter name, true excludes deleted rows: deleted true yields c =&gt;
        /// !c.Deleted, and false yields c =&gt; true.
        /// </summary>
        public Task<List<Country>> ToListAsync(bool deleted, CancellationToken cancellationToken = default) {
            return ToListAsync(FilterDeletedExpression(deleted), cancellationToken);
        }

        public Task<Country> FirstOrDefaultByCountryCodeAsync(string countryCode, CancellationToken cancellationToken = default) {
            return AsSingleQueryable().FirstOrDefaultAsync(ByCountryCodeExpression(countryCode), cancellationToken);
        }

        public Task<T> FirstOrDefaultByCountryCodeAsync<T>(string countryCode, object mappingParameters, CancellationToken cancellationToken) {
            return AsQueryableAsync<T>(ByCountryCodeExpression(countryCode), mappingParameters).FirstOrDefaultAsync(cancellationToken);
        }

        public Task<Country> FindWithNameAsync(string name, CancellationToken cancellationToken) {
            return AsSingleQueryable().FirstOrDefaultAsync(WithNameExpression(name), cancellationToken);
        }

        private Expression<Func<Country, bool>> ByCountryCodeExpression(string countryCode) => c => c.CountryCode == countryCode;

        private Expression<Func<Country, bool>> FilterDeletedExpression(bool filterDeleted) {
            // Starts as a match-all predicate, so false applies no filter at all.
            Expression<Func<Country, bool>> ret = c => true;
            if (filterDeleted) {
                ret = c => !c.Deleted;
            }

            return ret;
        }

        private Expression<Func<Country, bool>> WithNameExpression(string name) {
            // Checks for an exact match against each of the six language columns; there is no
            // ordering, so a name shared by several countries returns whichever row the database
            // yields first.
            return c => c.NameEN == name || c.NameFR == name || c.NameDE == name || c.NameNL == name || c.NameLB == name || c.NameAR == name;
        }
        #endregion
    }
}
