using System;
using System.Collections;
using Syrinex.Direct.Utility;

namespace Syrinex.Direct.Collections
{
	/// <summary>
	/// A collection of CaptureGroupConstraint objects
	/// </summary>
	public class CaptureGroupConstraintCollection : CollectionBase
	{
		/// <summary>
		/// A CaptureGroupConstraintCollection is a collection of CaptureGroupConstraints objects
		/// </summary>
		public CaptureGroupConstraintCollection() { }

		/// <summary>
		/// Indexer for this CaptureGroupConstraintCollection
		/// </summary>
		/// <param name="index">Index of the CaptureGroupConstraint desired</param>
		/// <returns>The desired CaptureGroupConstraint</returns>
		public CaptureGroupConstraint this[int index]
		{
			// The cast throws if a non-CaptureGroupConstraint was stored through the base class's
			// IList interface.
			get { return (CaptureGroupConstraint)InnerList[index]; }
			// Assigning by index writes straight to the list and skips SortBase.Add, so it can
			// break the order that Add keeps.
			set { InnerList[index] = value; }
		}

		/// <summary>
		/// Indexer for this CaptureGroupConstraintCollection
		/// </summary>
		/// <param name="constraintsName">Name of the CaptureGroupConstraint desired</param>
		/// <returns>The desired CaptureGroupConstraint</returns>
		public virtual CaptureGroupConstraint this[string constraintsName]
		{
			// Name lookup goes through SortBase.Find over the same inner list that Add fills
			// through SortBase, and the result is cast to CaptureGroupConstraint.
			get { return (CaptureGroupConstraint)SortBase.Find(constraintsName, InnerList); }
		}

		/// <summary>
		/// Find the index of the CaptureGroupConstraint provided
		/// </summary>
		/// <param name="value">CaptureGroupConstraint to look for in this collection</param>
		/// <returns>index of the CaptureGroupConstraint if found, -1 if not found</returns>
		public int IndexOf(CaptureGroupConstraint value)
		{
			return InnerList.IndexOf(value);
		}

		/// <summary>
		/// Return true if the CaptureGroupConstraint provided is in the collection
		/// </summary>
		/// <param name="value">CaptureGroupConstraint to look for in this collection</param>
		/// <returns>true if contained, false if not contained</returns>
		public bool Contains(CaptureGroupConstraint value)
		{
			return InnerList.Contains(value);
		}

		/// <summary>
		/// Adds the given CaptureGroupConstraint to the collection using SortBase
		/// </summary>
		/// <param name="value">CaptureGroupConstraint to add to the collection</param>
		/// <returns>the index returned by SortBase.Add</returns>
		public virtual int Add(CaptureGroupConstraint value)
		{
			// Position is chosen by SortBase rather than appended, so the returned index may be
			// anywhere in the list.
			return SortBase.Add(value, InnerList);
		}

		/// <summary>
		/// Remove the provided CaptureGroupConstraint from the CaptureGroupConstraintCollection
		/// </summary>
		/// <param name="value">CaptureGroupConstraint to remove in this collection</param>
		public virtual void Remove(CaptureGroupConstraint value)
		{
			// Removing a constraint that is not present does nothing; removal keeps the remaining
			// items in their relative order.
			int idx = InnerList.IndexOf(value);
			if ((idx >= 0) && (idx < InnerList.Count)) RemoveAt(idx);
		}

		/// <summary>
		/// Remove the CaptureGroupConstraint located at index
		/// </summary>
		/// <param name="index">Zero based index location to remove</param>
		public virtual void RemoveAt(int index)
		{
			// No logging or change notification is raised here, unlike in CaptureGroupCollection.
			InnerList.RemoveAt(index);
		}

		/// <summary>
		/// Copies the elements of the CaptureGroupConstraintCollection to a new array of type CaptureGroupConstraint. 
		/// </summary>
		/// <returns>An array of CaptureGroupConstraints containing copies of the elements of the collection</returns>
		public CaptureGroupConstraint[] ToArray()
		{
			return (CaptureGroupConstraint[])InnerList.ToArray(typeof(CaptureGroupConstraint));
		}
	}
}
