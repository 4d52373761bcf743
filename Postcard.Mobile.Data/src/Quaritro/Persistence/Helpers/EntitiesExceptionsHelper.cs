/*
 * Guards that throw KeyNotFoundException, naming the entity type and the ids, when a lookup comes
 * back incomplete.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quaritro.Persistence.Helpers
{
    public static class EntitiesExceptionsHelper
    {
        public static void EnsureEntityNotNull<TEntity, TId>(TEntity entity, TId id)
        {
            if (entity == null)
                throw new KeyNotFoundException($"No entity of type '{typeof(TEntity).Name}' found with id '{id}'.");
        }

        /// <summary>
        /// Reports every id that is absent from the dictionary or mapped to null. For ids 1, 2 and
        /// 3 with only 1 and 2 present, the message lists '3'.
        /// </summary>
        public static void EnsureEntitiesNotNull<TEntity, TId>(Dictionary<TId, TEntity> entities, IEnumerable<TId> ids)
        {
            var missingIds = ids.Where(id => !entities.TryGetValue(id, out var entity) || entity == null).ToList();
            if (missingIds.Count > 0)
                throw new KeyNotFoundException($"No entity of type '{typeof(TEntity).Name}' found with id(s) '{string.Join("', '", missingIds)}'.");
        }

        /// <summary>
        /// Only counts non-null entities against the distinct ids. Ids 1, 1, 2 therefore expect two
        /// entities, and the message lists every expected id rather than only the missing ones.
        /// </summary>
        public static void EnsureEntityNotNull<TEntity, TId>(IEnumerable<TEntity> entities, IEnumerable<TId> ids)
        {
            var expectedIds = ids.Distinct().ToList();
            if (entities == null || entities.Count(e => e != null) < expectedIds.Count)
                throw new KeyNotFoundException($"Not all entities of type '{typeof(TEntity).Name}' found with id(s) '{string.Join("', '", expectedIds)}'.");
        }

        public static void EnsureEntityNotNull<TEntity, TId>(IEnumerable<TEntity> entities, params TId[] ids)
        {
            EnsureEntityNotNull(entities, ids.AsEnumerable());
        }
    }
}
