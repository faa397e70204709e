using System;
using System.Collections;

namespace Syrinex.Direct.Collections
{
	/// <summary>
	/// A collection of CaptureLevel objects
	/// </summary>
	[Serializable()]
	public class CaptureLevelCollection : CollectionBase
	{
		/// <summary>
		/// A CaptureLevelCollection is a collection of CaptureLevel objects
		/// </summary>
		public CaptureLevelCollection() { }

		/// <summary>
		/// Create a CaptureLevelCollection from a sourceList that is an IList containing CaptureLevels
		/// </summary>
		/// <param name="sourceList">IList of CaptureLevels to add to the CaptureLevelCollection</param>
		public CaptureLevelCollection(IList sourceList) : this() { AddRange(sourceList); }

		/// <summary>
		/// Indexer for this CaptureLevelCollection
		/// </summary>
		/// <param name="index">Index of the CaptureLevel desired</param>
		/// <returns>The desired CaptureLevel</returns>
		public CaptureLevel this[int index]
		{
			// The cast throws if a non-CaptureLevel was stored through the base class's IList
			// interface.
			get { return (CaptureLevel)InnerList[index]; }
			// Assigning by index bypasses the duplicate check in Add.
			set { InnerList[index] = value; }
		}

		/// <summary>
		/// Indexer for this CaptureLevelCollection by capture level name
		/// </summary>
		/// <param name="levelName">CaptureLevel name</param>
		/// <returns>Always null</returns>
		public CaptureLevel this[string levelName]
		{
			// Always returns null whatever the name, so lookups by level name must use IndexOf or
			// enumeration instead.
			get { return null;} 
		}


		/// <summary>
		/// Find the index of the CaptureLevel provided
		/// </summary>
		/// <param name="value">CaptureLevel to look for in this collection</param>
		/// <returns>index of the CaptureLevel if contained, -1 if not contained</returns>
		public int IndexOf(CaptureLevel value)
		{
			return InnerList.IndexOf(value);
		}

		/// <summary>
		/// Return true if the CaptureLevel provided is in the collection
		/// </summary>
		/// <param name="value">CaptureLevel to look for in this collection</param>
		/// <returns>true if contained, false if not contained</returns>
		public bool Contains(CaptureLevel value)
		{
			return InnerList.Contains(value);
		}

		/// <summary>
		/// Adds the given CaptureLevel to the collection
		/// </summary>
		/// <param name="value">CaptureLevel to add to the collection</param>
		/// <returns>true if added, false if not</returns>
		public virtual bool Add(CaptureLevel value)
		{
			// Duplicates are judged by object equality and rejected silently, with no logging or
			// change event.
			if (Contains(value)) return false;
			InnerList.Add(value);
			return true;
		}

		/// <summary>
		/// Remove the provided CaptureLevel from the CaptureLevelCollection
		/// </summary>
		/// <param name="value">CaptureLevel to remove in this collection</param>
		public virtual void Remove(CaptureLevel value)
		{
			int idx = InnerList.IndexOf(value);
			// Removing a level that is not present does nothing.
			if ((idx >= 0) && (idx < InnerList.Count)) RemoveAt(idx);
		}

		/// <summary>
		/// Remove the CaptureLevel located at index
		/// </summary>
		/// <param name="index">Zero based index location to remove</param>
		public virtual void RemoveAt(int index)
		{
			InnerList.RemoveAt(index);
		}

		/// <summary>
		/// Adds the elements of an IList of CaptureLevels to the current CaptureLevelCollection. 
		/// </summary>
		/// <param name="sourceList">The IList whose elements should be added to the end of the CaptureLevelCollection.</param>
		public void AddRange(IList sourceList)
		{
			// Duplicates in the source list are skipped by Add; a non-CaptureLevel element throws
			// partway through, leaving the earlier elements added.
			foreach (CaptureLevel col in sourceList) Add(col);
		}
 
		/// <summary>
		/// Copies the elements of the CaptureLevelCollection to a new array of type CaptureLevel. 
		/// </summary>
		/// <returns>An array of CaptureLevels containing copies of the elements of the collection</returns>
		public CaptureLevel[] ToArray()
		{
			// The array is new, but it holds the same CaptureLevel instances as the collection.
			return (CaptureLevel[])InnerList.ToArray(typeof(CaptureLevel));
		}
	}
}
