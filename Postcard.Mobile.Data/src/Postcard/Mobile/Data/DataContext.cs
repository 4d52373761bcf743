/*
 * Gives Entity Framework Core access to the postcard app's data through one set per entity type,
 * and describes the model through configuration classes that each map their entity onto the
 * ModelBuilder.
 */
using Microsoft.EntityFrameworkCore;
using Postcard.Mobile.Data.CompiledModels;
using Postcard.Mobile.Data.Configurations;
using Postcard.Mobile.Data.Entities;

namespace Postcard.Mobile.Data
{
    public class DataContext : DbContext
    {
        /// <summary>
        /// Options come from the caller, so the database provider and connection are chosen outside
        /// this class.
        /// </summary>
        public DataContext(DbContextOptions<DataContext> options) : base(options)
        {
        }

        public DbSet<Card> Cards { get; set; }
        public DbSet<City> Cities { get; set; }
        public DbSet<Contact> Contacts { get; set; }
        public DbSet<Country> Countries { get; set; }
        public DbSet<Photo> Photos { get; set; }
        public DbSet<Recipient> Recipients { get; set; }
        public DbSet<ReturnAddress> ReturnAddresses { get; set; }
        public DbSet<Video> Videos { get; set; }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            // Supplying a prebuilt model makes EF Core use it instead of building one at runtime,
            // so edits to the configurations below take effect only once that model is
            // regenerated.
            optionsBuilder.UseModel(DataContextModel.Instance);
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            new CardConfiguration().Map(modelBuilder);
            new CardAddressConfiguration().Map(modelBuilder);
            new CityConfiguration().Map(modelBuilder);
            new ContactConfiguration().Map(modelBuilder);
            new CountryConfiguration().Map(modelBuilder);
            new PhotoConfiguration().Map(modelBuilder);
            new RecipientConfiguration().Map(modelBuilder);
            new ReturnAddressConfiguration().Map(modelBuilder);
            new VideoConfiguration().Map(modelBuilder);
        }
    }
}
