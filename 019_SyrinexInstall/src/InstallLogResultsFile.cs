/*
 * Collects install results and writes them as XML. Callers get entries from NewLogEntry, fill them
 * in, and call Save, which serializes the whole object, start and end times included, to FileName.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;

namespace Syrinex.Install
{
    public class InstallLogResultsFile
    {
        public InstallLogResultsFile()
        {
            StartTime = DateTime.Now;
            // The default path comes from InstallLogger; the one-argument constructor runs this
            // first, then replaces it.
            FileName = InstallLogger.LogFilePath;
            InstallResults = new List<InstallLogResult>();
        }

        public InstallLogResultsFile(string fileName) : this()
        {
            FileName = fileName;
        }

        /// <summary>
        /// Kept out of the XML, so the output file does not record its own path.
        /// </summary>
        [XmlIgnore]
        public string FileName { get; set; }

        [XmlAttribute("start")]
        public DateTime StartTime { get; set; }

        [XmlAttribute("end")]
        public DateTime EndTime { get; set; }

        public List<InstallLogResult> InstallResults { get; set; }

        /// <summary>
        /// Returns the same object that was added to the list, so changes the caller makes later
        /// are written by Save.
        /// </summary>
        public InstallLogResult NewLogEntry(string name)
        {
            var results = InstallLogResult.FromName(name);
            InstallResults.Add(results);
            return results;
        }

        public InstallLogResult NewLogEntry(InstallComponent component)
        {
            return NewLogEntry(component.Name);
        }

        public void Save()
            {
                // With a null or empty FileName, Save writes nothing.
                if (!string.IsNullOrEmpty(FileName))
                {
                    // File.Create replaces any existing file, so each Save rewrites the full log.
                    using (var fs = File.Create(FileName))
                    {
                        var serializer = new XmlSerializer(typeof(InstallLogResultsFile));
                        serializer.Serialize(fs, this);
                    }
                }
            }

        /// <summary>
        /// Instance
        /// </summary>
        public static InstallLogResultsFile Instance { get; set; }

        /// <summary>
        /// Runs once, on first use of the type, so the shared Instance's StartTime is the time of
        /// that first use.
        /// </summary>
        static InstallLogResultsFile()
        {
            Instance = new InstallLogResultsFile();
        }
    }
}
