/*
 * Tests the card, contact, country and city repositories against a real SQLite file. Each test
 * instance gets its own file. Every test writes through one DataContext and commits with a
 * UnitOfWork. It then opens fresh contexts to query, so results come from the database and not
 * from the first context's change tracker. All repositories project to the one Row type through a
 * shared AutoMapper configuration. That configuration maps a different field of each entity onto
 * Row.Name. Dispose clears the SQLite connection pools before deleting the file.
 */
using AutoMapper;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging.Abstractions;
using Postcard.Mobile.Data;
using Postcard.Mobile.Data.Entities;
using Postcard.Mobile.Data.Entities.Owned;
using Postcard.Mobile.Data.Repositories;
using Postcard.Mobile.Data.Repositories.Interfaces;
using Quaritro.Persistence.UnitOfWorks;
using Xunit;

namespace Postcard.Tests
{
    public class DataRepositoryTests : IDisposable
    {
        public class Row
        {
            public string Name { get; set; }
        }

        /// <summary>
        /// Row.Name comes from Card.Message, Country.NameEN and Contact.FirstName, and from
        /// City.Name by matching names. Assertions on Name therefore check which entity was
        /// returned.
        /// </summary>
        private static readonly IConfigurationProvider Mapping = new MapperConfiguration(cfg =>
        {
            cfg.CreateMap<Card, Row>().ForMember(r => r.Name, o => o.MapFrom(c => c.Message));
            cfg.CreateMap<City, Row>();
            cfg.CreateMap<Country, Row>().ForMember(r => r.Name, o => o.MapFrom(c => c.NameEN));
            cfg.CreateMap<Contact, Row>().ForMember(r => r.Name, o => o.MapFrom(c => c.FirstName));
        });

        /// <summary>
        /// xUnit makes a new class instance for each test, so this GUID path gives each test an
        /// empty database of its own.
        /// </summary>
        private readonly string _path = Path.Combine(Path.GetTempPath(), $"postcard-{Guid.NewGuid():N}.db");

        public void Dispose()
        {
            // Pooled connections can keep the file open; clearing them first lets File.Delete
            // remove it.
            SqliteConnection.ClearAllPools();
            File.Delete(_path);
        }

        private DataContext NewContext()
        {
            // Every context opens the same file. EnsureCreated builds the schema only when the
            // database does not exist yet, so later contexts see the committed rows.
            var context = new DataContext(new DbContextOptionsBuilder<DataContext>().UseSqlite($"Data Source={_path}").Options);
            context.Database.EnsureCreated();
            return context;
        }

        private static IUnitOfWork UnitOfWork(DbContext context) => new UnitOfWork(context, NullLogger<UnitOfWork>.Instance);

        private static Country Belgium() => new Country { CountryCode = "BE", NameEN = "Belgium", NameFR = "Belgique", NameNL = "België" };

        [Fact]
        public async Task Cards_AreStoredWithTheirParts_AndSortedIntoPendingSentAndLost()
        {
            using (var context = NewContext())
            {
                var city = new City { Name = "BRUXELLES", PostalCode = "1000", Country = Belgium() };
                var recipient = new Recipient { FirstName = "Ann", LastName = "Lee", Street = "Rue Haute", Number = "1", State = "", City = city, Country = city.Country };
                var pending = new Card { Message = "pending", Photo = new Photo { Transforms = "crop" }, FontSettings = new FontSettings { Name = "Serif", Size = 12, Color = 0xFF0000 } };
                pending.CardAddresses.Add(new CardAddress { Recipient = recipient });
                new CardRepository(context, Mapping).InsertAll(new[]
                {
                    pending,
                    new Card { Message = "sent", Photo = new Photo { Transforms = "crop" }, OrderedDate = 5, OrderId = 7 },
                    new Card { Message = "lost" },
                });
                // Only the three cards go to InsertAll. The recipient, address, city, country and
                // photos are reached through navigation properties, and the commit count of 9
                // includes them.
                Assert.Equal(9, await UnitOfWork(context).CommitAsync());
            }

            using (var context = NewContext())
            {
                ICardRepository cards = new CardRepository(context, Mapping);
                // Id 1 is expected to be the pending card, the first one inserted into the empty
                // database. Loading it must bring its photo, its font settings and the recipient's
                // city and country.
                var card = await cards.FirstOrDefaultAsync(1);
                Assert.Equal("crop", card.Photo.Transforms);
                Assert.Equal(0xFF0000, card.FontSettings.Color);
                var recipient = card.CardAddresses.Single().Recipient;
                Assert.Equal(("BRUXELLES", "BE"), (recipient.City.Name, recipient.Country.CountryCode));

                // The three cards fall into separate lists. The one with a photo and no order is
                // pending, the one with an order date and id is sent, and the one with neither is
                // lost.
                Assert.Equal(1, await cards.CountAllPendingAsync());
                Assert.Equal("pending", (await cards.GetAllPendingAsync<Row>(null)).Single().Name);
                Assert.Equal("sent", (await cards.GetAllSendedAsync<Row>(null)).Single().Name);
                Assert.Equal("lost", (await cards.GetAllLostAsync<Row>(null)).Single().Name);
            }
        }

        [Fact]
        public async Task Contacts_AreUpserted_AndFilteredByDeletedAndDirty()
        {
            var city = new City { Name = "LIEGE", PostalCode = "4000", Country = Belgium() };
            // The id doubles as the first name, so Row.Name shows which contact came back. All
            // contacts share one city and country instance.
            Contact Contact(string id, bool deleted, bool dirty) => new Contact
            {
                Id = id, FirstName = id, LastName = "Lee", Street = "Rue Haute", Number = "1", Deleted = deleted, IsDirty = dirty,
                Birthday = new DateTime(1990, 5, 17), City = city, Country = city.Country
            };
            using (var context = NewContext())
            {
                IContactRepository contacts = new ContactRepository(context, Mapping);
                // a is dirty, b is deleted and dirty, c is clean.
                await contacts.InsertOrUpdateAllAsync(new[] { Contact("a", false, true), Contact("b", true, true), Contact("c", false, false) });
                await UnitOfWork(context).CommitAsync();
            }

            using (var context = NewContext())
            {
                // A second c, now dirty and renamed Cy. It points to the stored city and country
                // by key with the navigations set to null, so this fresh context updates the
                // contact instead of inserting a new city and country.
                var changed = Contact("c", false, true);
                (changed.FirstName, changed.CityId, changed.CountryId, changed.City, changed.Country) = ("Cy", 1, 1, null, null);
                IContactRepository contacts = new ContactRepository(context, Mapping);
                await contacts.InsertOrUpdateAllAsync(new[] { changed });
                await UnitOfWork(context).CommitAsync();
            }

            using (var context = NewContext())
            {
                IContactRepository contacts = new ContactRepository(context, Mapping);
                // Not deleted and dirty: b drops out as deleted, and c now qualifies through its
                // update, giving a and Cy.
                var dirty = await contacts.GetAllAsync<Row>(false, true, null);
                Assert.Equal(new[] { "a", "Cy" }, dirty.Select(r => r.Name).OrderBy(n => n));
                // The update keeps the birthday and the city key.
                var c = await contacts.SingleOrDefaultAsync("c");
                Assert.Equal((new DateTime(1990, 5, 17), 1), (c.Birthday, c.CityId));
            }
        }

        [Fact]
        public async Task CountriesAndCities_AreStored_AndQueriedByCodeSearchAndName()
        {
            using (var context = NewContext())
            {
                var belgium = Belgium();
                // France is stored as deleted, so it is left out of the country list but still
                // found by its code.
                var france = new Country { CountryCode = "FR", NameEN = "France", NameFR = "France", NameNL = "Frankrijk", Deleted = true };
                new CityRepository(context, Mapping).InsertAll(new[]
                {
                    new City { Name = "LIÈGE", PostalCode = "4000", Country = belgium },
                    new City { Name = "BRUXELLES", PostalCode = "1000", Country = belgium },
                    new City { Name = "PARIS", PostalCode = "75000", Country = france },
                });
                await UnitOfWork(context).CommitAsync();
            }

            using (var context = NewContext())
            {
                ICountryRepository countries = new CountryRepository(context, Mapping);
                Assert.Equal("Belgium", (await countries.ToListAsync<Row>((object)null)).Single().Name);
                Assert.True((await countries.FirstOrDefaultByCountryCodeAsync("FR")).Deleted);

                ICityRepository cities = new CityRepository(context, Mapping);
                // Only Belgian cities come back, in name order, so BRUXELLES comes before LIÈGE
                // and PARIS is excluded.
                Assert.Equal(new[] { "BRUXELLES", "LIÈGE" }, (await cities.ToListWithCountryCodeAsync<Row>("BE")).Select(r => r.Name));
                // Lowercase text with a combining grave accent still finds LIÈGE.
                Assert.Equal("LIÈGE", (await cities.ToListBySearchWithCountryCodeAsync<Row>("lie\u0300", "BE")).Single().Name);
                // The search also covers postal codes: "1" matches BRUXELLES (1000) and not LIÈGE
                // (4000).
                Assert.Equal("BRUXELLES", (await cities.ToListBySearchWithCountryCodeAsync<Row>("1", "BE")).Single().Name);
                // The city name is given in mixed case and still matches LIÈGE.
                Assert.Equal("LIÈGE", cities.FindWithPostalCodeAndCityName<Row>("4000", "Liège").Name);
            }
        }
    }
}
