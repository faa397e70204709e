/*
 * Holds a three-part database version read from the Version, Revision and Increment XML
 * attributes; it compares versions part by part and prints them as Version.Revision.Increment.
 */
using System;
using System.Xml.Serialization;

namespace Syrinex.Install
{
    public class DBVersionInfo : IComparable
    {
        private int _increment;
        private int _version;
        private int _revision;

        [XmlAttribute("Increment")]
        public int Increment
        {
            get { return _increment; }
            set { _increment = value; }
        }

        [XmlAttribute("Version")]
        public int Version
        {
            get { return _version; }
            set { _version = value; }
        }

        [XmlAttribute("Revision")]
        public int Revision
        {
            get { return _revision; }
            set { _revision = value; }
        }

        /// <summary>
        /// Orders by Version, then Revision, then Increment, whatever order the fields are declared
        /// in: 3.2.14 comes before 3.10.0 because 2 is less than 10, which a plain string
        /// comparison would get wrong. The argument must be a DBVersionInfo.
        /// </summary>
        public int CompareTo(object obj)
        {
            DBVersionInfo version = (DBVersionInfo)obj;
            if (this.Version < version.Version) return -1;
            else if (this.Version > version.Version) return 1;

            if (this.Revision < version.Revision) return -1;
            else if (this.Revision > version.Revision) return 1;

            if (this.Increment < version.Increment) return -1;
            else if (this.Increment > version.Increment) return 1;

            return 0;
        }

        public override string ToString()
        {
            // For example, Version 3, Revision 2 and Increment 14 give 3.2.14.
            return string.Format("{0}.{1}.{2}", this.Version, this.Revision, this.Increment);
        }
    }
}
