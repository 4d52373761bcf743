/*
 * Maps cities, each with a required name and postal code. Both columns are indexed. A city belongs
 * to one country and has many recipients, and deleting its country or the city itself nulls the
 * link on the dependent side.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Postcard.Mobile.Data.Entities;
using Postcard.Mobile.Data.Helpers;

namespace Postcard.Mobile.Data.Configurations
{
    public class CityConfiguration : EntityMappingConfiguration<City>
    {
        public override void Map(EntityTypeBuilder<City> b)
        {
            b.HasKey(c => c.Id);

            // HasIndex is non-unique here, so several cities may share a postal code or name. The
            // index only speeds up lookups.
            b.HasIndex(c => c.PostalCode);
            b.HasIndex(c => c.Name);

            b.Property(c => c.PostalCode)
              .IsRequired();

            b.Property(c => c.Name)
              .IsRequired();

            // 0..N <-> 1
            b.HasOne(c => c.Country)
              .WithMany(c => c.Cities)
              .OnDelete(DeleteBehavior.SetNull);

            //0..N <-> 1
            b.HasMany(c => c.Recipients)
              .WithOne(r => r.City)
              .OnDelete(DeleteBehavior.SetNull);
        }
    }
}
