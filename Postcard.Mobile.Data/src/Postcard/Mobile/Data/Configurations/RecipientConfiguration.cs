/*
 * Maps recipients: column limits and required fields for the address parts, a cascading link to
 * card entries, and a city link whose foreign key is CityId. The CardAddress relationship matches
 * the one in CardAddressConfiguration, so both must agree.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Postcard.Mobile.Data.Entities;
using Postcard.Mobile.Data.Helpers;

namespace Postcard.Mobile.Data.Configurations
{
    public class RecipientConfiguration : EntityMappingConfiguration<Recipient>
    {
        public override void Map(EntityTypeBuilder<Recipient> b)
        {
            // Id is the only key column. No other recipient column is unique.
            b.HasKey(r => r.Id);

            b.Property(r => r.LastName)
                .IsRequired()
                .HasMaxLength(20);
            b.Property(r => r.FirstName)
                .IsRequired()
                .HasMaxLength(20);
            b.Property(r => r.Street)
                .IsRequired()
                .HasMaxLength(100);
            // Company and BuildingName are optional. They can hold 50 and 60 characters.
            b.Property(r => r.Company)
                .HasMaxLength(50);
            b.Property(r => r.BuildingName)
                .HasMaxLength(60);
            b.Property(r => r.PhoneNumber)
                .HasMaxLength(15);
            b.Property(r => r.Number)
                .IsRequired()
                .HasMaxLength(10);
            // State is required for recipients, unlike on Contact and ReturnAddress.
            b.Property(r => r.State)
                .IsRequired()
                .HasMaxLength(30);

            // 1 <-> 0..N
            b.HasMany(r => r.CardAddresses)
             .WithOne(ca => ca.Recipient)
             .HasForeignKey(ca => ca.RecipientId)
             .OnDelete(DeleteBehavior.Cascade);

            // Deleting a city sets this foreign key to null on its recipients instead of deleting
            // them.
            b.HasOne(r => r.City)
              .WithMany(c => c.Recipients)
              .HasForeignKey(r => r.CityId)
              .OnDelete(DeleteBehavior.SetNull);
        }
    }
}
