/*
 * Maps return addresses as self-contained rows. City and country are stored as plain text, not as
 * links to the City and Country tables. Required fields and maximum lengths are set for each
 * column.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Postcard.Mobile.Data.Entities;
using Postcard.Mobile.Data.Helpers;

namespace Postcard.Mobile.Data.Configurations
{
    public class ReturnAddressConfiguration : EntityMappingConfiguration<ReturnAddress>
    {
        public override void Map(EntityTypeBuilder<ReturnAddress> b)
        {
            b.HasKey(ra => ra.Id);

            b.Property(ra => ra.FirstName).HasMaxLength(20).IsRequired();
            b.Property(ra => ra.LastName).HasMaxLength(20).IsRequired();
            // Company allows 30 characters here, against 50 on Recipient and Contact.
            b.Property(ra => ra.Company).HasMaxLength(30);
            b.Property(ra => ra.BuildingName).HasMaxLength(60);
            b.Property(ra => ra.PhoneNumber).HasMaxLength(15);
            b.Property(ra => ra.Street).HasMaxLength(100).IsRequired();
            b.Property(ra => ra.Number).HasMaxLength(10).IsRequired();
            b.Property(ra => ra.PostalCode).HasMaxLength(10).IsRequired();
            b.Property(ra => ra.Box).HasMaxLength(10);
            // City is free text of up to 50 characters. It is not a foreign key, so it is not
            // checked against the cities table.
            b.Property(ra => ra.City).HasMaxLength(50).IsRequired();
            b.Property(ra => ra.State).HasMaxLength(30);
            // The country code (up to 5 characters) and country name (up to 30) are copied into
            // the row. Changes to a Country do not reach them.
            b.Property(ra => ra.CountryCode).HasMaxLength(5).IsRequired();
            b.Property(ra => ra.CountryName).HasMaxLength(30).IsRequired();
        }
    }
}
