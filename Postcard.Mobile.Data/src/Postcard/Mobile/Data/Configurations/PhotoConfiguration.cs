/*
 * Sets the photo's key. CardConfiguration maps the link to a card, with at most one photo per
 * card.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Postcard.Mobile.Data.Entities;
using Postcard.Mobile.Data.Helpers;

namespace Postcard.Mobile.Data.Configurations
{
    public class PhotoConfiguration : EntityMappingConfiguration<Photo>
    {
        public override void Map(EntityTypeBuilder<Photo> b)
        {
            b.HasKey(p => p.Id);
        }
    }
}
