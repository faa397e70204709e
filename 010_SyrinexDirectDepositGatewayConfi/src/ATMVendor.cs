/*
 * Stores a vendor's id and name plus three parallel string lists, in which position i of the tags
 * matches position i of the current values and of the saved values. AddVendorValuePair grows all
 * three lists together at an internal cursor. The Update methods overwrite one value found by its
 * tag, and the getters read by tag or by position, returning an empty string when nothing matches.
 * Clone and the copy constructor give the new object its own lists.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration
{
	[Serializable]
	[XmlType(Namespace = "http://schemas.imaging.example/direct/depositgateway/config")]
    public class ATMVendor : ConfigurationObjectBase, ICloneable
	{
		/// <summary>
		/// The lists must exist before ClearAll, which calls Clear on each of them; on fresh lists
		/// it only sets the insert cursor to 0.
		/// </summary>
		public ATMVendor()
		{
            tags = new List<string>();
            values = new List<string>();
            savedValues = new List<string>();
            ClearAll();
		}

        public ATMVendor(ObjectState state) : base(state)
        {
            tags = new List<string>();
            values = new List<string>();
            savedValues = new List<string>();
            ClearAll();
        }

        public ATMVendor(ATMVendor copy)
        {
            _vendorID = copy._vendorID;
            _vendorName = copy._vendorName;

            tags = new List<string>(copy.tags);
            values = new List<string>(copy.values);
            savedValues = new List<string>(copy.savedValues);
        }

		Guid _vendorID = Guid.Empty;
		string _vendorName = string.Empty;
        List<string> tags;
        List<string> values;
        List<string> savedValues;

        /// <summary>
        /// Next insert position for AddVendorValuePair; only Insert advances it and ClearAll
        /// resets it.
        /// </summary>
        int currentIndex = 0;

		public Guid VendorID
		{
			get
			{
				return _vendorID;
			}
			set
			{
				_vendorID = value;
			}
		}

		public string VendorName
		{
			get
			{
				return _vendorName;
			}
			set
			{
				_vendorName = value;
			}
		}

        /// <summary>
        /// Returns the live list rather than a copy, so edits made through it change this vendor
        /// and can misalign it with Values and SavedValues.
        /// </summary>
        public List<string> Tags
        {
            get { return tags; }
        }

        public List<string> Values
        {
            get { return values; }
        }

        public List<string> SavedValues
        {
            get { return savedValues; }
        }

        /// <summary>
        /// Uses the first index of the tag, so with duplicate tags only the earliest entry is read.
        /// An absent tag, or a values list shorter than that index, gives an empty string.
        /// </summary>
        public string GetVendorValueFromTag(string tag)
        {
            string ret = string.Empty;
            int tagIndex = tags.IndexOf(tag);
            if (tagIndex > -1 && tagIndex < values.Count)
            {
                ret = values[tagIndex];
            }

            return ret;
        }

        /// <summary>
        /// The same value seeds both the current and the saved list, so a newly added pair starts
        /// with the two values equal.
        /// </summary>
        public void AddVendorValuePair(string tag, string value)
        {
            try
            {
                // If currentIndex has drifted past Count, Insert throws
                // ArgumentOutOfRangeException, which the ArgumentException catch wraps.
                tags.Insert(currentIndex, tag);
                values.Insert(currentIndex, value);
                savedValues.Insert(currentIndex, value);
                currentIndex++;
            }
            catch(ArgumentException aex)
            {
                throw new Exception("A problem occurred adding a vendor to the collection",aex);
            }
        }
		
        /// <summary>
        /// Works like UpdateVendorValue, but on the saved list, leaving the current value
        /// untouched.
        /// </summary>
        public void UpdateSavedVendorValue(string tag, string value)
        {
            int tagIndex = tags.IndexOf(tag);
            if (tagIndex > -1)
            {
                while (savedValues.Count < tagIndex) savedValues.Add(string.Empty);
                if (tagIndex == savedValues.Count)
                {
                    savedValues.Add(value);
                }
                else
                {
                    savedValues[tagIndex] = value;
                }
            }
        }

        /// <summary>
        /// Pads values with empty strings up to the tag's index, then appends or overwrites. For
        /// example, with tags A, B, C and values emptied by ClearValues, updating C to x adds two
        /// empty strings and then appends x, giving values "", "", "x". An unknown tag changes
        /// nothing.
        /// </summary>
        public void UpdateVendorValue(string tag, string value)
        {
            int tagIndex = tags.IndexOf(tag);
            if (tagIndex > -1)
            {
                while (values.Count < tagIndex) values.Add(string.Empty);
                if(tagIndex == values.Count)
                {
                    values.Add(value);
                }
                else
                {
                    values[tagIndex] = value;
                }
            }
        }

        /// <summary>
        /// Returns -1 when tags and values differ in length. After ClearValues on three pairs the
        /// counts are 3 and 0, so the result is -1.
        /// </summary>
        public int GetVendorCount()
        {
            return tags.Count == values.Count ? tags.Count : -1;
        }

        public string GetVendorTagByIndex(int v)
        {
            try
            {
                if (v < tags.Count) return tags[v];
            }
            catch (NullReferenceException nrw)
            {
                throw new Exception("A problem occurred retrieving the vendor tag.", nrw.InnerException);
            }

            return string.Empty;
        }

        public string GetVendorValueByIndex(int v)
        {
            try
            {
                if (v < values.Count) return values[v];
            }
            catch (NullReferenceException nrw)
            {
                throw new Exception("A problem occurred retrieving the vendor value.", nrw.InnerException);
            }

            return string.Empty;
        }

        public string GetSavedVendorValueByIndex(int v)
        {
            try
            {
                if (v < savedValues.Count) return savedValues[v];
            }
            catch (NullReferenceException nrw)
            {
                throw new Exception("A problem occurred retrieving the saved vendor value.", nrw.InnerException);
            }

            return string.Empty;
        }

        public string GetSavedVendorValueByTag(string tag)
        {
            int tagIndex = tags.IndexOf(tag);
            if (tagIndex > -1 && tagIndex < savedValues.Count)
            {
                return savedValues[tagIndex];
            }

            return string.Empty;
        }

        public void ClearAll()
        {
            tags.Clear();
            values.Clear();
            savedValues.Clear();
            currentIndex = 0;
        }

        /// <summary>
        /// Leaves tags and currentIndex as they are, so GetVendorCount reports -1 whenever tags is
        /// non-empty.
        /// </summary>
        public void ClearValues()
        {
            values.Clear();
            savedValues.Clear();
        }

        /// <summary>
        /// Any serialization exception is written to Trace and turned into an empty string, so
        /// callers see a failure only as an empty result.
        /// </summary>
        public string WriteConfigToXML()
        {
            try
            {
                return Syrinex.Direct.Utility.XmlFactory.ToXmlString(this);
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.ToString());
                return string.Empty;
            }
        }

        /// <summary>
        /// MemberwiseClone copies the id, the name and the cursor. Each list is then replaced with
        /// a new copy, so the clone and the source do not share list instances.
        /// </summary>
        public object Clone()
        {
            ATMVendor ret = base.MemberwiseClone() as ATMVendor;
            ret.tags = new List<string>(tags);
            ret.values = new List<string>(values);
            ret.savedValues = new List<string>(savedValues);

            return ret;
        }
	}
}
