/*
 * Stores Threshold objects in CollectionBase's InnerList behind a typed indexer and typed search,
 * add, remove and array-copy members, each passing straight through to the ArrayList.
 */
using System;
using System.Linq;
using Syrinex.Direct.Configuration;
using Syrinex.Direct;

namespace Syrinex.Direct.Collections
{
    [Serializable]
	[System.Runtime.InteropServices.ComVisible(false)]
	public  class ThresholdCollection : System.Collections.CollectionBase
	{
		// A collection that stores Threshold objects

		// A default constructor
		public ThresholdCollection() : base()
		{

		}

		public Threshold this[int index]
		{
			get 
			{
				return (Threshold)InnerList[index];
			}
			set 
			{
				InnerList[index] = value;
			}
		}

		public int IndexOf(Threshold value)
		{
			return InnerList.IndexOf(value);
		}
        
		public bool Contains(Threshold value)
		{
			return ( IndexOf(value) >= 0 );
		}


		public virtual int Add(Threshold value)
		{
			// Appends at the end with no duplicate check and returns the new position; for
			// example, adding to a list of three returns 3.
			return InnerList.Add(value);
		}


		public virtual void Remove(Threshold value)
		{
			// Only the first match is removed; an absent value gives -1 and nothing happens.
			int index = this.IndexOf(value);
			if ((index >= 0) && (index < InnerList.Count))
				this.RemoveAt(index);
		}


		public virtual void RemoveAt(int index)
		{
			InnerList.RemoveAt(index);
		}


		public Threshold[] ToArray()
		{
			return (Threshold[])InnerList.ToArray(typeof(Threshold));
		}


		
	}
}
