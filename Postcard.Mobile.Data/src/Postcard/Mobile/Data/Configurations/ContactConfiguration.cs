/*
 * Sets column rules for contacts. Names, street and house number are required, while company and
 * state are optional. Each text column has a maximum length.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Postcard.Mobile.Data.Entities;
using Postcard.Mobile.Data.Helpers;

namespace Postcard.Mobile.Data.Configurations
{
    public class ContactConfiguration : EntityMappingConfiguration<Contact>
    {
        public override void Map(EntityTypeBuilder<Contact> b)
        {
            b.HasKey(c => c.Id);

            // First and last names are capped at 20 characters each. The same limit applies to
            // Recipient and ReturnAddress.
            b.Property(r => r.LastName)
                .IsRequired()
                .HasMaxLength(20);

            b.Property(r => r.FirstName)
                .IsRequired()
                .HasMaxLength(20);

            b.Property(r => r.Street)
                .IsRequired()
                .HasMaxLength(100);

            // Company is optional and can hold up to 50 characters.
            b.Property(r => r.Company)
                .HasMaxLength(50);

            b.Property(r => r.Number)
                .IsRequired()
                .HasMaxLength(10);

            // State is optional here, while RecipientConfiguration makes it required.
            b.Property(r => r.State)
                .HasMaxLength(30);
        }
    }
}
