/*
 * Groups one upgrade's backup, migrate and config file lists under its version, and orders
 * upgrades by that version through IComparable.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Syrinex.Install
{
    public class Upgrade : IComparable
    {
        /// <summary>
        /// The lists and the version start non-null, so an Upgrade built without those elements
        /// still has empty lists and version 0.0.0.0.
        /// </summary>
        List<MigrateFile> _migrateFiles = new List<MigrateFile>();
        List<BackupFile>  _backupFiles = new List<BackupFile>();
        List<ConfigFile>  _configFiles = new List<ConfigFile>();
        VersionInfo       _version = new VersionInfo();

        [XmlElement(IsNullable=false)]
        public VersionInfo Version
        {
            get=>_version;
            set=>_version = value;
        }

        /// <summary>
        /// Items of both BackupFiles and MigrateFiles are written as File elements, and their
        /// separate wrapper elements keep the two lists apart.
        /// </summary>
        [XmlArrayItem("File", IsNullable = false)]
        public List<BackupFile> BackupFiles
        {
            get=>_backupFiles;
            set=>_backupFiles = value;
        }

        [XmlArrayItem("File", IsNullable = false)]
        public List<MigrateFile> MigrateFiles
        {
            get=>_migrateFiles;
            set=>_migrateFiles = value;
        }

        [XmlArrayItem("ConfigFile", IsNullable = false)]
        public List<ConfigFile> ConfigFiles
        {
            get => _configFiles;
            set => _configFiles = value;
        }

        /// <summary>
        /// Comparison is handed to VersionInfo.CompareTo, which compares System.Version values; a
        /// null argument throws ArgumentException.
        /// </summary>
        int IComparable.CompareTo(object obj)
        {
            Upgrade u = obj as Upgrade;
            if (obj != null)
            {
                return Version.CompareTo(u.Version);
            }

            throw new ArgumentException("Cannot compare null version.");
        }
    }
}
