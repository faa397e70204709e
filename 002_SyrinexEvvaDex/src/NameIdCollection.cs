using System;
using System.Collections;

namespace Syrinex.EvvaDex
{
    /// <summary>
    /// The NameId type allows you to use a name field and the id field.
    /// </summary>
    [Serializable]
    public class NameIdCollection : CollectionBase
    {
        /// <summary>
        /// Gets the <see cref="NameId"/> with the specified index.
        /// </summary>
        public NameId this[int index]
        {
            get
            {
                return (NameId)List[index];
            }
            set
            {
                // Assignment passes through OnValidate, so only NameId instances can be stored.
                List[index] = value;
            }
        }

        /// <summary>
        /// Gets the <see cref="NameId"/> with the specified name.
        /// </summary>
        public NameId this[string name]
        {
            get
            {
                int index = this.IndexOf(name);
                // An unknown name yields null instead of an exception; with duplicate names the
                // first match wins.
                if (index == -1) return null; else return (NameId)List[index];
            }
        }

        /// <summary>
        /// Gets the <see cref="NameId"/> with the specified id.
        /// </summary>
        public NameId this[System.Guid id]
        {
            get
            {
                int index = this.IndexOf(id);
                // An unknown id yields null; with duplicate ids the first match wins.
                if (index == -1) return null; else return (NameId)List[index];
            }
        }

        /// <summary>
        /// Adds a range to this instance.
        /// </summary>
        /// <param name="value">The value.</param>
        public void AddRange(Syrinex.EvvaDex.ReadOnlyNameIdCollection value)
        {
            // Each item goes through List.Add and so through OnValidate; if one fails, the items
            // before it stay added.
            foreach (NameId nameId in value)
                List.Add(nameId);
        }

        /// <summary>
        /// Adds the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        public int Add(NameId value)
        {
            // Returns the zero-based position of the added item.
            return List.Add(value);
        }

        /// <summary>
        /// Finds the index of the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        public int IndexOf(NameId value)
        {
            // Matches through NameId's own Equals, unlike the name and id overloads, which compare
            // a single field.
            return List.IndexOf(value);
        }

        /// <summary>
        /// Finds the index of the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        public int IndexOf(string value)
        {
            // Linear scan in list order. string.Equals here is ordinal and case-sensitive, so
            // "Abc" does not match "abc"; a null value matches nothing and gives -1.
            int index = 0;
            foreach (NameId nameId in List)
            {
                if (nameId.Name.Equals(value)) return index;
                index++;
            }
            return -1;
        }

        /// <summary>
        /// Finds the index of the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        public int IndexOf(System.Guid value)
        {
            // Linear scan by Guid value; Guid.Empty matches any item whose Id is Guid.Empty.
            int index = 0;
            foreach (NameId nameId in List)
            {
                if (nameId.Id.Equals(value)) return index;
                index++;
            }
            return -1;
        }

        /// <summary>
        /// Inserts the specified index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="value">The value.</param>
        public void Insert(int index, NameId value)
        {
            List.Insert(index, value);
        }

        /// <summary>
        /// Removes the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        public void Remove(NameId value)
        {
            // CollectionBase throws ArgumentException when the value is not in the list, rather
            // than ignoring it.
            List.Remove(value);
        }

        /// <summary>
        /// Determines whether [contains] [the specified value].
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>
        /// 	<c>true</c> if [contains] [the specified value]; otherwise, <c>false</c>.
        /// </returns>
        public bool Contains(NameId value)
        {
            return List.Contains(value);
        }

        /// <summary>
        /// Determines whether [contains] [the specified value].
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>
        /// 	<c>true</c> if [contains] [the specified value]; otherwise, <c>false</c>.
        /// </returns>
        public bool Contains(string value)
        {
            // Same ordinal, case-sensitive match as IndexOf(string), stopping at the first hit.
            foreach (NameId nameId in List)
                if (nameId.Name.Equals(value)) return true;
            return false;
        }

        /// <summary>
        /// Determines whether [contains] [the specified value].
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>
        /// 	<c>true</c> if [contains] [the specified value]; otherwise, <c>false</c>.
        /// </returns>
        public bool Contains(System.Guid value)
        {
            foreach (NameId nameId in List)
                if (nameId.Id.Equals(value)) return true;
            return false;
        }

        /// <summary>
        /// Validates the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        protected override void OnValidate(Object value)
        {
            // The type must match exactly, so instances of classes derived from NameId are
            // rejected as well.
            if (value.GetType() != typeof(NameId))
                throw new ArgumentException(
                    ResourceTable.GetString("Invalid_Argument_Type", new object[] { "value", "NameId" }), "value");
        }

        /// <summary>
        /// Copies the specified array.
        /// </summary>
        /// <param name="array">The array.</param>
        /// <param name="index">The index.</param>
        public void CopyTo(NameId[] array, int index)
        {
            // Throws ArgumentException when array has fewer than Count slots from index onward.
            List.CopyTo(array, index);
        }
    }

    /// <summary>
    /// The NameId type allows you to use a name field and the id field.
    /// </summary>
    [Serializable()]
    public class ReadOnlyNameIdCollection : ReadOnlyCollectionBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReadOnlyNameIdCollection"/> class.
        /// </summary>
        /// <param name="sourceList">The source list.</param>
        public ReadOnlyNameIdCollection(IList sourceList)
        {
            // Copies the element references at construction, so later additions to or removals
            // from sourceList are not seen; items are not type-checked here and are cast to NameId
            // only when read.
            InnerList.AddRange(sourceList);
        }

        /// <summary>
        /// Gets the <see cref="NameId"/> with the specified index.
        /// </summary>
        public NameId this[int index]
        {
            get
            {
                return (NameId)InnerList[index];
            }
        }

        /// <summary>
        /// Gets the <see cref="NameId"/> with the specified name.
        /// </summary>
        public NameId this[string name]
        {
            get
            {
                int index = this.IndexOf(name);
                // Returns null when no item has this name; the first of several matches wins.
                if (index == -1) return null; else return (NameId)InnerList[index];
            }
        }

        /// <summary>
        /// Gets the <see cref="NameId"/> with the specified id.
        /// </summary>
        public NameId this[System.Guid id]
        {
            get
            {
                int index = this.IndexOf(id);
                if (index == -1) return null; else return (NameId)InnerList[index];
            }
        }

        /// <summary>
        /// Finds the index of the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        public int IndexOf(NameId value)
        {
            return InnerList.IndexOf(value);
        }

        /// <summary>
        /// Finds the index of the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        public int IndexOf(string value)
        {
            int index = 0;
            foreach (NameId nameId in InnerList)
            {
                // Ordinal, case-sensitive comparison, as in NameIdCollection.
                if (nameId.Name.Equals(value)) return index;
                index++;
            }
            return -1;
        }

        /// <summary>
        /// Finds the index of the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        public int IndexOf(System.Guid value)
        {
            int index = 0;
            foreach (NameId nameId in InnerList)
            {
                if (nameId.Id.Equals(value)) return index;
                index++;
            }
            return -1;
        }

        /// <summary>
        /// Determines whether [contains] [the specified value].
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>
        /// 	<c>true</c> if [contains] [the specified value]; otherwise, <c>false</c>.
        /// </returns>
        public bool Contains(NameId value)
        {
            return InnerList.Contains(value);
        }

        /// <summary>
        /// Determines whether [contains] [the specified value].
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>
        /// 	<c>true</c> if [contains] [the specified value]; otherwise, <c>false</c>.
        /// </returns>
        public bool Contains(string value)
        {
            foreach (NameId nameId in InnerList)
                if (nameId.Name.Equals(value)) return true;
            return false;
        }

        /// <summary>
        /// Determines whether [contains] [the specified value].
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>
        /// 	<c>true</c> if [contains] [the specified value]; otherwise, <c>false</c>.
        /// </returns>
        public bool Contains(System.Guid value)
        {
            foreach (NameId nameId in InnerList)
                if (nameId.Id.Equals(value)) return true;
            return false;
        }

        /// <summary>
        /// Copies the specified array.
        /// </summary>
        /// <param name="array">The array.</param>
        /// <param name="index">The index.</param>
        public void CopyTo(NameId[] array, int index)
        {
            // Same bounds rule as NameIdCollection.CopyTo: array needs Count free slots from
            // index.
            InnerList.CopyTo(array, index);
        }
    }
}
