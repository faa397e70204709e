/*
 * Holds NameValuePair objects in CollectionBase's InnerList behind typed add, remove, index and
 * array-copy members, plus a lookup by name. The XmlRoot attribute gives the serialized root
 * element the name NameValuePairs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Syrinex.Direct;
using Syrinex.Direct.Utility;

namespace Syrinex.Direct.Collections
{
	[Serializable()]
	[System.Xml.Serialization.XmlRoot("NameValuePairs")]
	[System.Runtime.InteropServices.ComVisible(false)]
	public class NameValuePairCollection : System.Collections.CollectionBase
	{
		// A default constructor
		public NameValuePairCollection()
			: base()
		{

		}

		// Optional initialize the class with another list
		public NameValuePairCollection(System.Collections.IList sourceList)
			: this()
		{
			this.AddRange(sourceList);
		}

		public void AddRange(System.Collections.IList sourceList)
		{
			// Each entry is cast to NameValuePair, so a foreign element throws
			// InvalidCastException partway through; duplicates are kept.
			foreach (NameValuePair entry in sourceList)
				this.Add(entry);
		}

		public NameValuePair this[int index]
		{
			get
			{
				return (NameValuePair)InnerList[index];
			}
			set
			{
				InnerList[index] = value;
			}
		}

		public int IndexOf(NameValuePair value)
		{
			return InnerList.IndexOf(value);
		}

		public NameValuePair GetByName(string name)
		{
			// Returns the first pair whose Name equals name under case-sensitive string ==, or
			// null when none match; later pairs with the same name are never returned.
			return InnerList.Cast<NameValuePair>().FirstOrDefault(x => x.Name == name);
		}

		public bool Contains(NameValuePair value)
		{
			return (IndexOf(value) >= 0);
		}

		public virtual int Add(NameValuePair value)
		{
			return InnerList.Add(value);
		}

		public virtual void Remove(NameValuePair value)
		{
			int index = this.IndexOf(value);
			// An absent value yields -1, so the range check turns removal into a no-op instead of
			// an exception.
			if ((index >= 0) && (index < InnerList.Count))
				this.RemoveAt(index);
		}

		public virtual void RemoveAt(int index)
		{
			InnerList.RemoveAt(index);
		}

		public NameValuePair[] ToArray()
		{
			return (NameValuePair[])InnerList.ToArray(typeof(NameValuePair));
		}

	}
}
