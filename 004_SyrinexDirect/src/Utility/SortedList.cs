/*
 * Keeps an ArrayList of ISortable items in ascending order of IndexName, compared
 * case-insensitively. Add, Find and IndexOf all binary-search with SortBaseComparer, which accepts
 * either an ISortable or a bare string, so lookups can pass just the name. The searches hold only
 * while the list is kept sorted by that same comparer, as Add does.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace Syrinex.Direct.Utility
{
    [ComVisible(false), XmlType(Namespace = DirectNamespace.DirectUtil)]
    public abstract class SortBase
    {
        internal abstract string IndexName { get; }

        private string _indexName = string.Empty;

        /// <summary>
        /// A non-negative search result means the name is already present, so a duplicate throws,
        /// even one that differs only in case. Otherwise the result is the complement of the
        /// insertion point. With "alpha" and "gamma" stored, "Beta" searches to -2; ~(-2) is 1, so
        /// it is inserted between them and 1 is returned.
        /// </summary>
        internal static int Add(ISortable item, ArrayList list)
        {
            int index = list.BinarySearch(item, new SortBaseComparer());
            if (index >= 0)
            {
                throw new System.ApplicationException(string.Format("List already contains item Named '{0}'", item.IndexName));
            }

            index = ~index;
            list.Insert(index, item);

            return index;
        }

        internal static ISortable Find(string name, ArrayList list)
        {
            int index = list.BinarySearch(name, new SortBaseComparer());
            if (index >= 0)
            {
                return (ISortable)list[index];
            }
            return null;
        }

        /// <summary>
        /// Returns the position if found; otherwise returns a negative number whose complement is
        /// where the name would be inserted.
        /// </summary>
        internal static int IndexOf(string name, ArrayList list)
        {
            return list.BinarySearch(name, new SortBaseComparer());
        }
    }

    internal class SortBaseComparer : System.Collections.IComparer
    {

        #region IComparer Members

        public int Compare(object index1, object index2)
        {
            string name1;
            if (index1 is string)
                name1 = (string)index1;
            else
                name1 = ((ISortable)index1).IndexName;

            string name2;
            if (index2 is string)
                name2 = (string)index2;
            else
                name2 = ((ISortable)index2).IndexName;

            // Case-insensitive compare under the current culture, so the same rule both orders the
            // list and decides which names count as equal.
            return string.Compare(name1, name2, true);
        }

        #endregion
    }
}
