/*
 * Copy helpers for lists and sequences of ICloneable items. Clone copies only the list, so both
 * lists share the same item objects. DeepClone calls Clone on each item and casts the result back,
 * which throws InvalidCastException if an item's Clone returns another type.
 */
using System.Collections.Generic;
using Quaritro.Xamarin.PhotoEditor.Interfaces;

namespace Quaritro.Xamarin.PhotoEditor.Helpers
{
    public static class CloneableExtensions
    {
        public static TCloneableObject CloneCasted<TCloneableObject>(
            this TCloneableObject objectToClone)
            where TCloneableObject : ICloneable =>
            (TCloneableObject)objectToClone.Clone();

        public static List<TCloneableObject> Clone<TCloneableObject>(
            this List<TCloneableObject> cloneableObjects)
            where TCloneableObject : ICloneable =>
            new List<TCloneableObject>(cloneableObjects);

        /// <summary>
        /// Select is lazy, so items are cloned again every time the result is enumerated, and a
        /// change to the source before enumeration shows up in the result.
        /// </summary>
        public static IEnumerable<TCloneableObject> DeepClone<TCloneableObject>(
            this IEnumerable<TCloneableObject> cloneableObjects)
            where TCloneableObject : ICloneable =>
            System.Linq.Enumerable.Select(cloneableObjects, o => o.CloneCasted());

        public static List<TCloneableObject> DeepClone<TCloneableObject>(
            this List<TCloneableObject> cloneableObjects)
            where TCloneableObject : ICloneable =>
            new List<TCloneableObject>(System.Linq.Enumerable.Select(cloneableObjects, o => o.CloneCasted()));
    }
}
