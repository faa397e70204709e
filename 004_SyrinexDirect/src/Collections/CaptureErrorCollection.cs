using System;
using System.Collections;
using System.Collections.Generic;
using Syrinex.Direct.Utility;

namespace Syrinex.Direct.Collections {
	
	/// <summary>
	/// Represents an indexing collection of <see cref="CaptureError"/>s.
	/// </summary>
	[Serializable]
	public class CaptureErrorCollection : CollectionBase {
        public CaptureErrorCollection() {
            
        }

        public CaptureErrorCollection(IEnumerable<CaptureError> range) {
            foreach (var item in range) {
                Add(item);
            }
        }
		/// <summary>
		/// Gets the CaptureError with a specific index value.
		/// </summary>
		public virtual CaptureError this[int index] {
			get { return (CaptureError)List[index]; }
				set {
					List[index] = value;
				}
		}

		/// <summary>
		/// Gets the CaptureError with a specified index name.
		/// </summary>
        public virtual CaptureError this[string name] {
            // A lookup by name through SortBase over the inner list.
            get { return (CaptureError)SortBase.Find(name, InnerList); }
        }

		/// <summary>
		/// Adds a new CaptureError into the CaptureErrorCollection.
		/// </summary>
		/// <param name="key">The CaptureError to add into the collection.</param>
		/// <returns>The index of the new CaptureError added into the collection.</returns>
        public virtual int Add(CaptureError key) {
            // The returned index is the position chosen by SortBase.
            return SortBase.Add(key, InnerList);
        }

		/// <summary>
		/// Gets the index value of a specified key.
		/// </summary>
		/// <param name="key">The CaptureError from which to get the index.</param>
		/// <returns>The index of the specified key.</returns>
        public virtual int IndexOf(CaptureError key) {
            return List.IndexOf(key);
        }

		/// <summary>
		/// Inserts a CaptureKey into the CaptureErrorCollection at a specified index.
		/// </summary>
		/// <param name="index">The index location for the CaptureKey to be inserted.</param>
		/// <param name="key">The CaptureKey to be inserted into the collection.</param>
        protected virtual void Insert(int index, CaptureKey key) {
            List.Insert(index, key);
        }

		/// <summary>
		/// Removes a CaptureError from the CaptureErrorCollection.
		/// </summary>
		/// <param name="key">The CaptureError to be removed.</param>
        public virtual void Remove(CaptureError key) {
            List.Remove(key);
        }

		/// <summary>
		/// Gets a value indicating whether a CaptureError exists in the CaptureErrorCollection.
		/// </summary>
		/// <param name="key">The CaptureError to search.</param>
		/// <returns>True, if the CaptureError exists, otherwise, false.</returns>
        public virtual bool Contains(CaptureError key) {
            return List.Contains(key);
        }
	}
}
