/*
 * Read-only list view over a capture item collection for data binding: reads, counts, lookups,
 * enumeration and change events go straight to the wrapped collection, while the mutating,
 * sorting, searching and indexing members it declares throw NotSupportedException through one
 * helper. The wrapped collection is either one passed in or a fresh empty one, and the Allow and
 * Supports flags all report false so binding clients do not offer edits.
 */
using System;
using System.Collections;
using System.ComponentModel;
using Syrinex.Direct.ExceptionMonitor;

namespace Syrinex.Direct.Collections
{
    [Serializable]
    public class FixedCaptureItemCollection : CollectionBase, IBindingList
    {
        #region Constructors

        public FixedCaptureItemCollection()
        {
            this.InnerCollection = new CaptureItemCollection();
        }

        public FixedCaptureItemCollection(CaptureItemCollection parentCollection)
        {
            // Keeps the given reference, so this view reflects later changes to that collection; a
            // null argument yields an empty collection instead.
            this.InnerCollection = parentCollection;
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Only set through InnerCollection, which keeps it non-null.
        /// </summary>
        CaptureItemCollection _innerCollection;

        #endregion

        #region Protected Properties

        protected CaptureItemCollection InnerCollection
        {
            get { return _innerCollection; }
            set
            {
                if(value != null)
                    _innerCollection = value;
                else
                    _innerCollection = new CaptureItemCollection();
            }
        }

        #endregion

        #region Public Indexer

        /// <summary>
        /// Index range checks are left to the wrapped collection's indexer.
        /// </summary>
        public virtual CaptureItemBase this[int index] { get { return this.InnerCollection[index]; } }

        object IList.this[int index]
        {
            get { return this[index]; }
            // Replacing an element is refused like every other change.
            set { ThrowNotSupporttedException("set_Item"); }
        }

        #endregion

        #region IBindingList Members

        public void AddIndex(PropertyDescriptor property)
        {
            ThrowNotSupporttedException("AddIndex");
        }

        public bool AllowNew { get { return false; } }

        public void ApplySort(PropertyDescriptor property, ListSortDirection direction)
        {
            ThrowNotSupporttedException("ApplySort");
        }

        public PropertyDescriptor SortProperty
        {
            get { return null; }
        }

        public int Find(PropertyDescriptor property, object key)
        {
            ThrowNotSupporttedException("Find");
            // Never reached, since the helper always throws; it only satisfies the compiler's need
            // for a return value.
            return 0;
        }

        public event ListChangedEventHandler ListChanged
        {
            // Handlers are attached to the wrapped collection's own event, so they receive
            // whatever that collection raises.
            add { this.InnerCollection.ListChanged += value; }
            remove { this.InnerCollection.ListChanged -= value; }
        }

        public bool SupportsSorting { get { return false; } }

        public bool IsSorted { get { return false; } }

        public bool AllowRemove { get { return false; } }

        public bool SupportsSearching { get { return false; } }

        public ListSortDirection SortDirection
        {
            get
            {
                // Throws instead of reporting a direction, so callers should check IsSorted, which
                // is false, first.
                ThrowNotSupporttedException("SortDirection");
                return ListSortDirection.Ascending;
            }
        }

        public bool SupportsChangeNotification { get { return false; } }

        public void RemoveSort() { ThrowNotSupporttedException("RemoveSort"); }

        public object AddNew()
        {
            ThrowNotSupporttedException("AddNew");
            return null;
        }

        public bool AllowEdit { get { return false; } }

        public void RemoveIndex(PropertyDescriptor property)
        {
            ThrowNotSupporttedException("RemoveIndex");
        }

        #endregion

        #region IList Members

        public bool IsReadOnly { get { return false; } }

        public void RemoveAt(int index) { ThrowNotSupporttedException("RemoveAt"); }

        public void Insert(int index, object value) { ThrowNotSupporttedException("Insert"); }

        public void Remove(object value) { ThrowNotSupporttedException("Remove"); }

        public void Add(object value) { ThrowNotSupporttedException("Add"); }

        public bool Contains(object value)
        {
            // Anything that is not a capture item, null included, is reported absent without
            // consulting the wrapped collection.
            if(!(value is CaptureItemBase)) return false;
            return this.InnerCollection.Contains((CaptureItemBase)value);
        }

        public void Clear() { ThrowNotSupporttedException("Clear"); }

        public int IndexOf(object value)
        {
            // Non-items, null included, get -1, the IList value for not found.
            if(!(value is CaptureItemBase)) return -1;
            return this.InnerCollection.IndexOf((CaptureItemBase)value);
        }

        public bool IsFixedSize { get { return false; } }
        
        #endregion

        #region ICollection Members

        public bool IsSynchronized { get { return false; } }

        public int Count { get { return this.InnerCollection.Count; } }

        public void CopyTo(Array array, int index) { ThrowNotSupporttedException("CopyTo"); }

        public object SyncRoot { get { return null; } }

        #endregion

        #region IEnumerable Members

        /// <summary>
        /// Enumerates the wrapped collection directly rather than a copy held by this view.
        /// </summary>
        public IEnumerator GetEnumerator() { return this.InnerCollection.GetEnumerator(); }

        /// <summary>
        /// Builds the message from the operation name, for example "FixedCaptureItemCollection does
        /// not support Add.".
        /// </summary>
        private void ThrowNotSupporttedException(string operation)
        {
            string error = "FixedCaptureItemCollection does not support " + operation + ".";

            NotSupportedException ex = new NotSupportedException(error);

            throw ex;
        }

        #endregion
    }
}
