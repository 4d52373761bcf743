/*
 * Queries cities from the data context and returns them as the caller's type T. Filters are built
 * as separate expressions and joined with the And helper. List results are ordered by postal code,
 * then by name.
 */
using AutoMapper;
using AutoMapper.QueryableExtensions;
using Quaritro.Persistence.Helpers;
using Quaritro.Persistence.Repositories;
using Microsoft.EntityFrameworkCore;
using Postcard.Mobile.Data.Entities;
using System.Linq.Expressions;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Postcard.Mobile.Data.Repositories;

public class CityRepository : Repository<int, City>, ICityRepository
{
    public CityRepository(DbContext context, IConfigurationProvider mappingConfigurationProvider)
        : base(context, mappingConfigurationProvider)
    {
    }

    #region requests

    /// <summary>
    /// Cities that share a postal code come out in alphabetical order by name.
    /// </summary>
    public Task<List<T>> ToListWithCountryCodeAsync<T>(string countryCode, CancellationToken cancellationToken = default)
        => AsQueryableAsync<T>(q => q.Where(WithCountryCodeExpression(countryCode))
            .OrderBy(c => c.PostalCode)
            .ThenBy(c => c.Name)
        ).ToListAsync(cancellationToken);

    /// <summary>
    /// A city must match both the country and the search text; the country code is "BE" when none
    /// is given.
    /// </summary>
    public Task<List<T>> ToListBySearchWithCountryCodeAsync<T>(
        string searchText, string countryCode = "BE", CancellationToken cancellationToken = default
    ) => AsQueryableAsync<T>(q => q.Where(
                WithCountryCodeExpression(countryCode).And(SearchExpression(searchText))
             ).OrderBy(c => c.PostalCode)
            .ThenBy(c => c.Name)
        ).ToListAsync(cancellationToken);

    /// <summary>
    /// cityName is upper-cased before an exact comparison, so only names stored in upper case can
    /// match; a null cityName throws. Returns the first match, or default of T.
    /// </summary>
    public T FindWithPostalCodeAndCityName<T>(string postalCode, string cityName)
        => AsQueryable<T>(q => q.Where(WithPostalCodeExpression(postalCode)
            .And(WithCityNameExpression(cityName.ToUpper()))
        )).FirstOrDefault();

    #endregion

    #region predicates

    protected static Expression<Func<City, bool>> WithCountryCodeExpression(string countryCode) => (c) => c.Country.CountryCode == countryCode;

    protected static Expression<Func<City, bool>> WithPostalCodeExpression(string postalCode) => (c) => c.PostalCode == postalCode;

    protected static Expression<Func<City, bool>> WithCityNameExpression(string cityName) => (c) => c.Name == cityName;

    /// <summary>
    /// The postal code matches by prefix ("10" finds "1000"). The name matches anywhere once the
    /// text is composed to Unicode form C and upper-cased ("liège" becomes "LIÈGE").
    /// </summary>
    protected static Expression<Func<City, bool>> SearchExpression(string searchText)
        => (c) => c.PostalCode.StartsWith(searchText) || c.Name.Contains(searchText.Normalize(NormalizationForm.FormC).ToUpper());
    #endregion
}
