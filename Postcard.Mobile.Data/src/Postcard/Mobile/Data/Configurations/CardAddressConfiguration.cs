/*
 * Maps the join entity that links cards to recipients. Each row points to one card and one
 * recipient.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Postcard.Mobile.Data.Entities;
using Postcard.Mobile.Data.Helpers;

namespace Postcard.Mobile.Data.Configurations
{
    public class CardAddressConfiguration : EntityMappingConfiguration<CardAddress>
    {
        public override void Map(EntityTypeBuilder<CardAddress> b)
        {
            // The composite key lets a given card and recipient pair appear at most once. Neither
            // id is generated alone.
            b.HasKey(ca => new { ca.CardId, ca.RecipientId });

            b.HasOne(ca => ca.Card)
              .WithMany(c => c.CardAddresses)
              .HasForeignKey(ca => ca.CardId);

            b.HasOne(ca => ca.Recipient)
              .WithMany(c => c.CardAddresses)
              .HasForeignKey(ca => ca.RecipientId);
        }
    }
}
