/*
 * Extension that returns true when a list has no items, using LINQ Any; a null list throws.
 */
using System.Collections.Generic;
using System.Linq;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Utils
{
    public static class ListUtils
    {
        public static bool IsEmpty<T>(this IList<T> list)
        {
            return !list.Any();
        }
    }
}
