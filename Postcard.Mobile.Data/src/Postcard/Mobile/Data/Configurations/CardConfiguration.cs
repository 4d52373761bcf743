/*
 * Maps a card's key and its relationships. A card has many recipient links and at most one photo
 * and one video, and deleting a card deletes all of them. Its font settings are stored as an owned
 * value.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Postcard.Mobile.Data.Entities;
using Postcard.Mobile.Data.Helpers;

namespace Postcard.Mobile.Data.Configurations
{
    public class CardConfiguration : EntityMappingConfiguration<Card>
    {
        public override void Map(EntityTypeBuilder<Card> b)
        {
            b.HasKey(c => c.Id);

            b.Property(c => c.Message);

            // With cascade delete, removing a card also removes its CardAddress rows. The
            // recipients themselves stay.
            b.HasMany(c => c.CardAddresses)
              .WithOne(ca => ca.Card)
              .HasForeignKey(ca => ca.CardId)
              .OnDelete(DeleteBehavior.Cascade);

            // 1 <-> 0..1
            b.HasOne(c => c.Photo)
                .WithOne(p => p.Card)
                .HasForeignKey<Photo>(p => p.CardId)
                .OnDelete(DeleteBehavior.Cascade);

            // As with Photo, the foreign key sits on the Video side. A card can exist without a
            // video, but each video needs a CardId.
            b.HasOne(c => c.Video)
                .WithOne(v => v.Card)
                .HasForeignKey<Video>(v => v.CardId)
                .OnDelete(DeleteBehavior.Cascade);

            // By default, an owned type's properties are stored as extra columns in the card's own
            // table, not in a separate table.
            b.OwnsOne(c => c.FontSettings);
        }
    }
}
