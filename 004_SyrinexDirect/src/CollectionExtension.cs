/*
 * Small extension helpers: pick a random list element, copy a StringCollection into a List, and
 * flatten nested sequences.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace Syrinex.Direct
{
    public static class CollectionExtension
    {
        public static T Random<T>(this IList<T> list)
        {
            // Next(0, Count) excludes Count; on an empty list it returns 0 and the indexer throws.
            return list[new System.Random().Next(0, list.Count)];
        }


        public static List<string> ToList(this StringCollection c)
        {
            return c == null ? new List<string>() : c.OfType<string>().ToList();
        }

        public static IEnumerable<T> SelectMany<T>(this IEnumerable<IEnumerable<T>> e)
        {
            foreach (var i in e)
            foreach (var j in i)
                yield return j;
        }
    }
}
