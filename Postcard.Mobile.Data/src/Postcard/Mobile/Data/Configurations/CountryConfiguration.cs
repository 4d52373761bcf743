/*
 * Maps countries with a required code and a required name in each of three languages. Each name is
 * indexed. Deleting a country nulls the country link on its cities.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Postcard.Mobile.Data.Entities;
using Postcard.Mobile.Data.Helpers;

namespace Postcard.Mobile.Data.Configurations
{
    public class CountryConfiguration : EntityMappingConfiguration<Country>
    {
        public override void Map(EntityTypeBuilder<Country> b)
        {
            b.HasKey(c => c.Id);

            // Each language name has its own non-unique index, so lookups by name are indexed
            // whichever language is used.
            b.HasIndex(c => c.NameFR);
            b.HasIndex(c => c.NameEN);
            b.HasIndex(c => c.NameNL);

            b.Property(c => c.CountryCode)
              .IsRequired();
            b.Property(c => c.NameFR)
              .IsRequired();
            b.Property(c => c.NameEN)
              .IsRequired();
            b.Property(c => c.NameNL)
              .IsRequired();


            // 1 <-> 0..N
            b.HasMany(c => c.Cities)
              .WithOne(c => c.Country)
              .OnDelete(DeleteBehavior.SetNull);
        }
    }
}
