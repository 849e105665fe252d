using System.Collections.Generic;
using System.Linq;

namespace Brimerel.QUASANIX.Common.Utils
{
    /// <summary>
    /// Extension helpers for lists and enumerables.
    /// </summary>
    public static class ListUtils
    {
        /// <summary>
        ///  Determines whether the source collection contains any of the elements
        ///  in a different list 
        /// </summary>
        /// <typeparam name="T">element type</typeparam>
        /// <param name="source">source collection</param>
        /// <param name="listToCheck">list to check against, can be null or empty</param>
        public static bool ContainsAny<T>(this IEnumerable<T> source, IEnumerable<T> listToCheck)
        {
            if (listToCheck == null)
            {
                // A null list to check counts as a match.
                return true;
            }

            bool result = listToCheck.Any(o => source.Contains(o));

            // An empty list to check also counts as a match, while a non-empty list with no common
            // element does not.
            return result ? result : !listToCheck.Any();
        }

        /// <summary>
        /// Creates at least "expectedSize" number of default elements even if the list is empty.
        /// </summary>
        public static List<T> EnsureRange<T>(this List<T> list, int expectedSize) where T: new()
        {
            if (list == null) list = new List<T>();

            // The loop body is guarded by the count check, so the list ends at exactly
            // expectedSize; a longer list is left untouched.
            for(int i = 0, missing = System.Math.Max(0, expectedSize - list.Count); i < missing; i++)
            {
                if(list.Count < expectedSize)
                       list.Add(new T()); 
            }

            return list;
        }
    }
}
