/*
 * Holds CaptureRun objects in CollectionBase's InnerList and exposes them through IBindingList so
 * binding code can read them as a list. Add, Remove and the int indexer setter each change
 * InnerList and then report the change through OnListChanged, which raises ListChanged. Lookups by
 * Guid scan the list from the front, and the Guid indexer and Contains both go through
 * IndexOf(Guid). The IBindingList capability and sorting members return fixed values or do
 * nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using Syrinex.Direct;
using Syrinex.Direct.Utility;

namespace Syrinex.Direct.Collections
{
    [Serializable()]
    public class CaptureRunCollection : System.Collections.CollectionBase, IBindingList
    {
        #region Events (1)

        /// <summary>
        /// The delegate field is excluded from serialization, so a deserialized collection starts
        /// with no ListChanged subscribers.
        /// </summary>
        [field: NonSerialized]
        public event ListChangedEventHandler ListChanged;

        #endregion Events



        #region Constructors (2)

        public CaptureRunCollection()
            : base()
        {

        }

        public CaptureRunCollection(System.Collections.IList sourceList)
            : this()
        {
            // Goes through AddRange and so through Add, which drops duplicates in sourceList; the
            // ItemAdded events it raises reach no one, since nothing can subscribe until the
            // constructor returns.
            this.AddRange(sourceList);
        }

        #endregion Constructors



        #region Indexers (2)

        public CaptureRun this[int index]
        {
            get
            {
                return (CaptureRun)InnerList[index];
            }
            set
            {
                // Replaces the entry without the duplicate check that Add applies, then raises
                // ItemChanged with the same index as both the new and the old position.
                InnerList[index] = value;
                OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, index, index));
            }
        }

        public CaptureRun this[Guid id]
        {
            get
            {
                // Linear lookup through IndexOf(Guid); returns null rather than throwing when no
                // run has the id.
                int index = IndexOf(id);
                if (index < 0)
                    return null;

                return (CaptureRun)InnerList[index];
            }
        }

        #endregion Indexers

        #region Methods (27)

        public int IndexOf(CaptureRun value)
        {
            return InnerList.IndexOf(value);
        }

        public int IndexOf(Guid id)
        {
            // Scans from the front and returns the first run whose Id equals id, so if ids repeat
            // the earliest one wins; returns -1 when none match.
            for (int i = 0; i < InnerList.Count; i++)
            {
                CaptureRun run = (CaptureRun)InnerList[i];
                if (run.Id.Equals(id))
                    return i;
            }
            return -1;
        }

        public bool Contains(CaptureRun value)
        {
            // Uses the runs' Equals (reference equality unless CaptureRun overrides it), which is
            // a different test from Contains(Guid).
            return InnerList.Contains(value);
        }

        public bool Contains(Guid id)
        {
            return (IndexOf(id) >= 0);
        }

        public bool Add(CaptureRun value)
        {
            // A run already present is rejected with false and no event; otherwise it is appended,
            // ItemAdded is raised at its new position (adding to a list of two gives index 2), and
            // true is returned.
            if (Contains(value))
                return false;

            int index = InnerList.Add(value);
            OnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index, index));
            return true;
        }

        public void Remove(CaptureRun value)
        {
            // The index is read before removal so the ItemDeleted event reports where the run used
            // to sit.
            int index = IndexOf(value);
            InnerList.Remove(value);
            OnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index, index));
        }

        public void AddRange(System.Collections.IList sourceList)
        {
            // Each entry is cast to CaptureRun, so a foreign element throws InvalidCastException
            // partway through and leaves the earlier entries already added.
            foreach (CaptureRun entry in sourceList)
                Add(entry);
        }

        public CaptureRun[] ToArray()
        {
            return (CaptureRun[])InnerList.ToArray(typeof(CaptureRun));
        }

        public List<CaptureRun> ToGenericList()
        {
            List<CaptureRun> captureRuns = new List<CaptureRun>();
            // Builds a separate list, so later changes to this collection do not show up in the
            // returned list.
            foreach (CaptureRun run in this)
                captureRuns.Add(run);
            return captureRuns;
        }

        public void Sort(System.Collections.IComparer comparer)
        {
            // Reorders InnerList in place using the given comparer; no ListChanged event is
            // raised, and IsSorted still returns false afterwards.
            InnerList.Sort(comparer);
        }

        protected void OnListChanged(ListChangedEventArgs e)
        {
            // Only the int indexer setter, Add and Remove call this; inherited members such as
            // Clear and RemoveAt change InnerList without raising ListChanged.
            if (ListChanged != null)
            {
                ListChanged(this, e);
            }
        }

        /// <summary>
        /// From here down, the IBindingList members report no support for editing, adding,
        /// removing, sorting or searching; the operations do nothing and the queries return fixed
        /// values.
        /// </summary>
        public void AddIndex(PropertyDescriptor property)
        {

        }

        public object AddNew()
        {
            // Returns null instead of a new item, which matches AllowNew returning false.
            return null;
        }

        public bool AllowEdit
        {
            get
            {
                return false;
            }
        }

        public bool AllowNew
        {
            get
            {
                return false;
            }
        }

        public bool AllowRemove
        {
            get
            {
                return false;
            }
        }

        public void ApplySort(PropertyDescriptor property, ListSortDirection direction)
        {

        }

        public int Find(PropertyDescriptor property, object key)
        {
            // Returns -1, meaning not found, for every property and key.
            return -1;
        }

        public bool IsSorted
        {
            get
            {
                return false;
            }
        }

        public void RemoveIndex(PropertyDescriptor property)
        {

        }

        public void RemoveSort()
        {

        }

        public ListSortDirection SortDirection
        {
            get
            {
                return ListSortDirection.Ascending;
            }
        }

        public PropertyDescriptor SortProperty
        {
            get
            {
                return null;
            }
        }

        public bool SupportsChangeNotification
        {
            get
            {
                // Returns false even though Add, Remove and the int indexer setter do raise
                // ListChanged.
                return false;
            }
        }

        public bool SupportsSearching
        {
            get
            {
                return false;
            }
        }

        public bool SupportsSorting
        {
            get
            {
                return false;
            }
        }

        #endregion Methods
    }
}
