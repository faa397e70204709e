using System;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;

namespace Syrinex.Direct.Collections
{
	/// <summary>
	/// A collection of CaptureGroup objects
	/// </summary>
	[Serializable()]
	public class CaptureGroupCollection : CollectionBase
	{
		/// <summary>
		/// A CaptureGroupCollection is a collection of CaptureGroups objects
		/// </summary>
		public CaptureGroupCollection() { }

		/// <summary>
		/// Create a CaptureGroupCollection from a sourceList that is an IList containing CaptureGroups
		/// </summary>
		/// <param name="sourceList">IList of CaptureGroups to add to the CaptureGroupCollection</param>
		public CaptureGroupCollection(IList sourceList) : this() { AddRange(sourceList); }

		/// <summary>
		/// Indexer for this CaptureGroupCollection
		/// </summary>
		/// <param name="index">Index of the CaptureGroup desired</param>
		/// <returns>The desired CaptureGroup</returns>
		public CaptureGroup this[int index]
		{
			// The cast throws InvalidCastException if a non-CaptureGroup was stored through the
			// non-generic IList interface of the base class.
			get { return (CaptureGroup)InnerList[index]; }
			// Setting by index skips the duplicate check, the audit log and the ListChanged event
			// that Add raises.
			set { InnerList[index] = value; }
		}

		/// <summary>
		/// Indexer based on CaptureGroup id
		/// </summary>
		/// <remarks>
		/// If no CaptureGroup is found with the specified id, then null is returned.
		/// </remarks>
		public CaptureGroup this[Guid id]
		{
			get
			{
				// Returns null rather than throwing when the id is absent, so callers must check
				// the result.
				int i = IndexOf(id);
				if (i < 0) return null;
				return this[i];
			}
		}

		/// <summary>
		/// Find the CaptureGroup with specified id
		/// </summary>
		/// <param name="id">id of the CaptureGroup to search for</param>
		/// <returns>index of the CaptureGroup with specified id, -1 if not found</returns>
		public int IndexOf(Guid id)
		{
			// Linear scan, so the cost grows with Count; when several groups share an Id, the
			// first one in list order wins.
			for (int i = 0; i < InnerList.Count; i++)
			{
				CaptureGroup g = this[i];
				if (g.Id.Equals(id)) return i;
			}
			return -1;
		}

		/// <summary>
		/// Find the index of the CaptureGroup provided
		/// </summary>
		/// <param name="value">CaptureGroup to search for</param>
		/// <returns>index of the CaptureGroup, -1 if not found</returns>
		/// <remarks>This method does a straight object compare on objects in the collection</remarks>
		public int IndexOf(CaptureGroup value)
		{
			// Matches by object equality, not by Id, so a different instance with the same Id is
			// not found here.
			return InnerList.IndexOf(value);
		}

		/// <summary>
		/// Return true if the CaptureGroup provided is in the collection
		/// </summary>
		/// <param name="value">CaptureGroup to look for in this collection</param>
		/// <returns>true if provided CaptureGroup is in the collection</returns>
		/// <remarks>This method does a straight object compare on objects in the collection</remarks>
		public bool Contains(CaptureGroup value)
		{
			return InnerList.Contains(value);
		}

		/// <summary>
		/// Return true if CaptureGroup id is in the collection
		/// </summary>
		/// <param name="id">CaptureGroup id to look for in this collection</param>
		/// <returns>true if provided CaptureGroup id is in the collection</returns>
		public bool Contains(Guid id)
		{
			return IndexOf(id) >= 0;
		}

		/// <summary>
		/// Add the provided CaptureGroup to the CaptureGroups collection
		/// </summary>
		/// <param name="value">CaptureGroup to add to this collection</param>
		/// <returns>true if added, false if not (duplicate)</returns>
		public virtual bool Add(CaptureGroup value)
		{
			// Duplicates are judged by object equality, so two separate instances with the same Id
			// can both be added.
			if (Contains(value))
			{
				Auditor.LogMessage("Syrinex.Direct.Collections.CaptureGroupCollection.Add - Attempted to add duplicate group: " + value.Id.ToString(), "Debug");
				return false;
			}
			Auditor.LogMessageVerbose("Syrinex.Direct.Collections.CaptureGroupCollection.Add - Adding group to the collection: " + value.Id.ToString());

			InnerList.Add(value);

			// The new item sits at the last index; after adding to a list of 2, Count is 3 and the
			// reported new index is 2, with -1 as the old index.
			OnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, Count - 1, -1));

			return true;
		}

		/// <summary>
		/// Remove the provided CaptureGroup from the CaptureGroupCollection
		/// </summary>
		/// <param name="value">CaptureGroup to remove from the collection</param>
		public virtual void Remove(CaptureGroup value)
		{
			int idx = InnerList.IndexOf(value);
			// Removing a group that is not in the list does nothing and raises no event.
			if ((idx >= 0) && (idx < InnerList.Count)) RemoveAt(idx);
		}

		public virtual void Remove(Guid id)
		{
			// Removes only the first group with this Id; others sharing it remain.
			int idx = IndexOf(id);
			if ((idx >= 0) && (idx < InnerList.Count)) RemoveAt(idx);
		}

		/// <summary>
		/// Remove the CaptureGroup located at index
		/// </summary>
		/// <param name="index">Zero based index location to remove</param>
		public virtual void RemoveAt(int index)
		{
			// The log line runs before removal because it reads the item at index; an out-of-range
			// index throws here, before the list is changed.
			Auditor.LogMessage(String.Format("Syrinex.Direct.Collections.CaptureGroupCollection.RemoveAt - Removing group at index {0} with id {1}", index, this[index].Id.ToString()));

			InnerList.RemoveAt(index);
			// For a deletion, both indexes carry the position: bound lists read the new index,
			// CaptureManagerBase's Run_GroupRemoved reads the old one.
			OnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index, index));
		}

		/// <summary>
		/// Adds the elements of an IList of CaptureGroups to the current CaptureGroupCollection. 
		/// </summary>
		/// <param name="sourceList">The IList whose elements should be added to the end of the CaptureGroupCollection.</param>
		public void AddRange(IList sourceList)
		{
			// Duplicates are skipped by Add; an element that is not a CaptureGroup throws partway
			// through, and the elements before it stay added.
			foreach (CaptureGroup g in sourceList) Add(g);
		}

		/// <summary>
		/// Copies the elements of the CaptureGroupCollection to a new array of type CaptureGroup. 
		/// </summary>
		/// <returns>An array of CaptureGroups containing copies of the elements of the collection</returns>
		public CaptureGroup[] ToArray()
		{
			// The array is new, but its elements are the same group instances held by the
			// collection.
			return (CaptureGroup[])InnerList.ToArray(typeof(CaptureGroup));
		}
 
		/// <summary>
		/// Inserts the given capture group a the specified index. If index is equal to the Count of
		/// capture groups, then the given capture group will be appended to the end of the list.
		/// </summary>
		/// <param name="index">Index at which to insert the capture group.</param>
		/// <param name="g">Capture group to insert at the given index, shifting the position of the elements after 
		/// to make room.</param>
		public void Insert(int index, CaptureGroup g)
		{
			// Unlike Add, Insert neither checks for duplicates nor writes to the audit log; an
			// index of Count appends, and anything larger throws.
			InnerList.Insert(index, g);
			OnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index, -1));
		}

		[field: NonSerialized]
		public event ListChangedEventHandler ListChanged;
		protected void OnListChanged(ListChangedEventArgs args)
		{
			// With no subscribers this is a no-op.
			if (ListChanged != null) ListChanged(this, args);
		}

	}
}
