/*
 * Sets the video's key. CardConfiguration maps the link to a card, with at most one video per
 * card.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Postcard.Mobile.Data.Entities;
using Postcard.Mobile.Data.Helpers;

namespace Postcard.Mobile.Data.Configurations
{
    public class VideoConfiguration : EntityMappingConfiguration<Video>
    {
        public override void Map(EntityTypeBuilder<Video> b)
        {
            b.HasKey(v => v.Id);
        }
    }
}
