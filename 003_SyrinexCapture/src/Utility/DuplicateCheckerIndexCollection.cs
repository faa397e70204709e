using System;
using System.Collections;
using System.Runtime.InteropServices;


namespace Syrinex.Capture.Utility
{
	[Serializable]
	[ComVisible(false)]

	public class DuplicateCheckerIndexCollection : CollectionBase
	{
		#region Constructor
		public DuplicateCheckerIndexCollection()
		{
		}

		#endregion

		#region Indexer

		public virtual DuplicateCheckerIndex this[int index]
		{
			get { return((DuplicateCheckerIndex)(List[index])); }
			set { List[index] = value; }
		}

		#endregion

		#region Methods

		public virtual int Add(DuplicateCheckerIndex index)
		{
			if(List.IndexOf(index) != -1)
			{
				throw new ArgumentException("Index already in collection");
			}
			return List.Add(index);
		}


		public virtual int IndexOf(DuplicateCheckerIndex item)
		{
			// Reads InnerList directly, so lookups skip the CollectionBase validation hooks.
			return InnerList.IndexOf(item);
		}


		public virtual void Insert(int index, DuplicateCheckerIndex item)
		{
			List.Insert(index, item);
		}


		
		protected virtual void Remove(DuplicateCheckerIndex item)
		{
			List.Remove(item);
		}


		public virtual bool Contains(DuplicateCheckerIndex item)
		{
			return List.Contains(item);
		}


		/// <summary>
		/// Binary search only gives a correct result when the list is already sorted in the
		/// comparer's order. The comparer must accept the MICR string against stored entries. A
		/// negative result is the bitwise complement of the insertion point.
		/// </summary>
		public int Search(string MICR, DuplicateCheckerIndexComparer dcComparer)
		{		
			return(InnerList.BinarySearch(MICR, dcComparer));	
		}

		#endregion

	}
}
