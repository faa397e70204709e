/*
 * Keeps IqaThreshold objects in CollectionBase's InnerList. Insertion and lookup by name are
 * handed to SortBase, while access by position, removal and array copies use InnerList directly. A
 * static Defaults instance is built on its first read from a fixed list of entries, and the same
 * instance is reused after that.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using Syrinex.Direct;
using Syrinex.Direct.Configuration;
using Syrinex.Direct.Utility;

namespace Syrinex.Direct.Collections
{
	[Serializable()]
	[System.Runtime.InteropServices.ComVisible(false)]
	public  class IqaThresholdCollection : System.Collections.CollectionBase
	{
		/// <summary>
		/// Stays null until Defaults is first read, then holds the shared instance for the rest of
		/// the run.
		/// </summary>
		private static IqaThresholdCollection _defaults;

		// A default constructor
		public IqaThresholdCollection() : base()
		{

		}

		public virtual IqaThreshold this[IqaThresholdName name]
		{
			get
			{
				// Converts the enum value to its string form and lets SortBase.Find search
				// InnerList with it; the result is cast to IqaThreshold.
				return (IqaThreshold)SortBase.Find(name.ToString(), InnerList);
			}
		}

		public virtual IqaThreshold this[int index]
		{
			get 
			{
				// Read-only, unlike the indexers in the other collections; an index outside 0 to
				// Count-1 throws from ArrayList.
				return (IqaThreshold)InnerList[index];
			}
		}

		public int IndexOf(IqaThreshold value)
		{
			// Matches with the items' Equals and returns the first position found, or -1.
			return InnerList.IndexOf(value);
		}


		public bool Contains(IqaThreshold value)
		{
			return (this.IndexOf(value) >= 0);
		}


		public virtual int Add(IqaThreshold value)
		{
			// Returns whatever index SortBase.Add reports, so where the item lands is up to
			// SortBase rather than this class.
			return SortBase.Add(value, InnerList);
		}


		public virtual void Remove(IqaThreshold value)
		{
			// Only the first matching entry is removed; an absent value gives -1, the range check
			// skips removal, and no exception is thrown.
			int index = this.IndexOf(value);
			if ((index >= 0) && (index < InnerList.Count))
				this.RemoveAt(index);
		}


		public virtual void RemoveAt(int index)
		{
			// Removes straight from InnerList, so an out-of-range index throws from ArrayList.
			InnerList.RemoveAt(index);
		}


		public IqaThreshold[] ToArray()
		{
			return (IqaThreshold[])InnerList.ToArray(typeof(IqaThreshold));
		}

		public static IqaThresholdCollection Defaults
		{
			get
			{
				// Builds the defaults on the first read; every read returns the same object, so a
				// change made through one caller's reference is seen by every later caller.
				if (_defaults == null)
					InitializeDefaults();
				return _defaults;
			}
		}

		private static void InitializeDefaults()
		{
			// Each entry passes a name, three numbers and a display label to IqaThreshold, and
			// every entry goes in through Add so that SortBase decides the stored order.
			_defaults = new IqaThresholdCollection();
			_defaults.Add(new IqaThreshold(IqaThresholdName.FrontHighDensity, 50d, 100d, 0d, "Front high density"));
			_defaults.Add(new IqaThreshold(IqaThresholdName.FrontLowDensity, 3d, 10d, 0d, "Front low density"));
			_defaults.Add(new IqaThreshold(IqaThresholdName.BackHighDensity, 35d, 100d, 0d, "Back high density"));
			_defaults.Add(new IqaThreshold(IqaThresholdName.BackLowDensity, .3d, 1d, 0d, "Back low density"));
			_defaults.Add(new IqaThreshold(IqaThresholdName.MaxHeight, 4.45d, 10d, 0d, "Max Height"));
			_defaults.Add(new IqaThreshold(IqaThresholdName.MaxWidth, 9.2d, 10d, 0d, "Max Width"));
			_defaults.Add(new IqaThreshold(IqaThresholdName.MinHeight, 2.4d, 10d, 0d, "Min Height"));
			_defaults.Add(new IqaThreshold(IqaThresholdName.MinWidth, 5.5d, 10d, 0d, "Min Width"));
			_defaults.Add(new IqaThreshold(IqaThresholdName.MaxFrontCompressedRatio, 1.5d, 10d, 0d, "Max Front Comp. Ratio"));
			_defaults.Add(new IqaThreshold(IqaThresholdName.MinFrontCompressedRatio, .00606d, 1d, 0d, "Min Front Comp. Ratio"));
			_defaults.Add(new IqaThreshold(IqaThresholdName.MaxBackCompressedRatio, 1.5d, 10d, 0d, "Max Back Comp. Ratio"));
			_defaults.Add(new IqaThreshold(IqaThresholdName.MinBackCompressedRatio, .00364d, 1d, 0d, "Min Back Comp. Ratio"));
			_defaults.Add(new IqaThreshold(IqaThresholdName.DreamMaxCharacters, 60d, 100d, 0d, "Dream Max Chars"));
			_defaults.Add(new IqaThreshold(IqaThresholdName.DreamMinCharacters, 9d, 10d, 0d, "Dream Min Char.s"));
			_defaults.Add(new IqaThreshold(IqaThresholdName.DreamMinMatchPercentage, 60d, 100d, 0d, "Dream Min Match %"));
			_defaults.Add(new IqaThreshold(IqaThresholdName.DreamPercentGoodCharacters, 50d, 100d, 0d, "Dream % Good Chars"));
			_defaults.Add(new IqaThreshold(IqaThresholdName.MaxSkew, 2.3d, 10d, 0d, "Max Skew"));
			_defaults.Add(new IqaThreshold(IqaThresholdName.MaxFrontBackWidthDifference, .5d, 1d, 0d, "Max F/B Width Diff"));
			_defaults.Add(new IqaThreshold(IqaThresholdName.MaxFrontBackHeightDifference, .5d, 1d, 0d, "Max F/B Height Diff"));
			_defaults.Add(new IqaThreshold(IqaThresholdName.UpperLeftCornerThreshold, .5d, 1d, 0d, "Upper Left Corner"));
			_defaults.Add(new IqaThreshold(IqaThresholdName.UpperRightCornerThreshold, .25d, 1d, 0d, "Upper Right Corner"));
			_defaults.Add(new IqaThreshold(IqaThresholdName.LowerLeftCornerThreshold, .15d, 1d, 0d, "Lower Left Corner"));
			_defaults.Add(new IqaThreshold(IqaThresholdName.LowerRightCornerThreshold, .15d, 1d, 0d, "Lower Right Corner"));
		}
	}
}
