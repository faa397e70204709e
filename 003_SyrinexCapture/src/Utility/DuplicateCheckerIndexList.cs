using System;
using System.Collections;

namespace Syrinex.Capture.Utility
{
	/// <summary>
	/// collection list of the DuplicateCheckerIndex objects
	/// </summary>
	[Serializable()]
	[System.Runtime.InteropServices.ComVisible(false)]
	public class DuplicateCheckerIndexList : CollectionBase
	{
        /// <summary>
        /// constructor
        /// </summary>
		public DuplicateCheckerIndexList()
		{
		}

        /// <summary>
        /// get/set index
        /// </summary>
        /// <param name="index">array index</param>
        /// <returns>DuplicateCheckerIndex</returns>
		public virtual DuplicateCheckerIndex this[int index]
		{
			get 
			{ 
				return (DuplicateCheckerIndex) List[index]; 
			}
			set 
			{ 
				List[index] = value; 
			}
		}

        /// <summary>
        /// add new DuplicateCheckerIndex to the coleection
        /// </summary>
        /// <param name="index">DuplicateCheckerIndex object</param>
        /// <returns>insert position</returns>
		public virtual int Add(DuplicateCheckerIndex index)
		{
			return List.Add(index);
		}

        /// <summary>
        /// get index
        /// </summary>
        /// <param name="item">DuplicateCheckerIndex object</param>
        /// <returns>array index</returns>
		public virtual int IndexOf(DuplicateCheckerIndex item)
		{
			// IndexOf, Contains and Remove go through Equals, so they match entries by file id and
			// address, not by reference.
			return List.IndexOf(item);
		}

        /// <summary>
        /// insert DuplicateCheckerIndex object
        /// </summary>
        /// <param name="index">insert position</param>
        /// <param name="item">DuplicateCheckerIndex</param>
		public virtual void Insert(int index, DuplicateCheckerIndex item)
		{
			// Insert only at the point returned by Search; any other position breaks the sort
			// order that Search relies on.
			List.Insert(index, item);
		}

        /// <summary>
        /// remove DuplicateCheckerIndex object
        /// </summary>
        /// <param name="item">DuplicateCheckerIndex</param>
		protected virtual void Remove(DuplicateCheckerIndex item)
		{
			List.Remove(item);
		}

        /// <summary>
        /// check if item gets contained
        /// </summary>
        /// <param name="item">DuplicateCheckerIndex object</param>
        /// <returns>bool found or not found</returns>
        public virtual bool Contains(DuplicateCheckerIndex item)
		{
			return List.Contains(item);
		}

        /// <summary>
        /// search DuplicateCheckerIndex object based on the MICR
        /// </summary>
        /// <param name="MICR">MICR string</param>
        /// <param name="dcComparer">DuplicateCheckerIndexComparer object</param>
        /// <returns>search position is negative if not found or positive if found</returns>
        public int Search(string MICR, DuplicateCheckerIndexComparer dcComparer)
        {
            // InnerList must be sorted by MICR under the comparer's ordering. The result is a
            // match index or the complement of the insertion point, e.g. -3 means insert at 2.
            return InnerList.BinarySearch(MICR, dcComparer);
        }
	}
}
