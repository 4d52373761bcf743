/*
 * EF Core mapping contracts. The plain form receives the whole ModelBuilder, and the generic form
 * receives a builder already typed to TEntity.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Postcard.Mobile.Data.Helpers
{
    public interface IEntityMappingConfiguration
    {
        void Map(ModelBuilder builder);
    }

    public interface IEntityMappingConfiguration<TEntity> : IEntityMappingConfiguration
        where TEntity : class
    {
        void Map(EntityTypeBuilder<TEntity> builder);
    }
}
