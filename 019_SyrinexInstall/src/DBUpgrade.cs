/*
 * Pairs a database version with the scripts for that upgrade, and orders upgrades by version so
 * that a list of them can be sorted with the oldest first.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Syrinex.Install
{
    public class DBUpgrade : IComparable
    {
        private DBVersionInfo _versionInfo;
        private List<Script> _scripts;

        public List<Script> Scripts
        {
            get { return _scripts; }
            set { _scripts = value; }
        }


        [XmlElement("DBVersion")]
        public DBVersionInfo VersionInfo
        {
            get { return _versionInfo; }
            set { _versionInfo = value; }
        }

        /// <summary>
        /// Explicit, so it is reached only through IComparable, as the default sort comparer does.
        /// It compares Version, then Revision, then Increment, so 2.1.5 sorts before 2.3.0. Passing
        /// anything other than a DBUpgrade throws InvalidCastException.
        /// </summary>
        int IComparable.CompareTo(object obj)
        {
            DBUpgrade upgrade = (DBUpgrade)obj;
            if (this.VersionInfo.Version < upgrade.VersionInfo.Version) return -1;
            else if (this.VersionInfo.Version > upgrade.VersionInfo.Version) return 1;

            if (this.VersionInfo.Revision < upgrade.VersionInfo.Revision) return -1;
            else if (this.VersionInfo.Revision > upgrade.VersionInfo.Revision) return 1;

            if (this.VersionInfo.Increment < upgrade.VersionInfo.Increment) return -1;
            else if (this.VersionInfo.Increment > upgrade.VersionInfo.Increment) return 1;

            return 0;
        }
    }
}
