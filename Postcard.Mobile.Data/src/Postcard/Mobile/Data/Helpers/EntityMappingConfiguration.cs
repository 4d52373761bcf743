/*
 * Base for per-entity mapping classes: the ModelBuilder overload gets the entity's builder and
 * passes it to the subclass's Map.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Postcard.Mobile.Data.Helpers
{
    public abstract class EntityMappingConfiguration<TEntity> : IEntityMappingConfiguration<TEntity>
        where TEntity : class
    {
        public abstract void Map(EntityTypeBuilder<TEntity> b);

        public void Map(ModelBuilder b)
        {
            Map(b.Entity<TEntity>());
        }
    }
}
