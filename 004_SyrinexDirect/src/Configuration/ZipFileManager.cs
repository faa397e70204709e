/*
 * Wraps SharpZipLib to list, extract and build zip archives. Unzip reads an archive from a byte
 * array and returns a Hashtable that maps destination path to file bytes; the Directives list
 * decides which top-level folders to keep and where each one goes. Zip and SaveZip go the other
 * way: they pack a Hashtable of path to bytes into an archive in memory and can write it to disk
 * through Save. No method here writes extracted files; callers receive the bytes.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml.Serialization;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib;
using Syrinex.EvvaDex.Extensions;

namespace Syrinex.Direct.Configuration {
    public class ZipFileManager {

        public ZipFileManager() {
        }

        #region Private members

        /// <summary>
        /// Holds ZipDirective objects. Unzip casts each entry, and XmlArrayItem lets the serializer
        /// write them as ZipDirective elements.
        /// </summary>
        ArrayList _directives = new ArrayList();

        #endregion

        #region Public members

        [XmlArrayItem(typeof(ZipDirective))]
        public ArrayList Directives {
            get { return _directives; }
            set { _directives = value; }
        }


        public ArrayList GetContent(string zipfile) {
            // The ZipFile is closed once the entries are listed, so the archive file is released.
            ZipFile zf = new ZipFile(zipfile);
            ArrayList al = new ArrayList();
            
            try {
                System.Collections.IEnumerator e = zf.GetEnumerator();
                while(e.MoveNext()) {
                    object item = e.Current;
                    al.Add(item);
                }
            } finally {
                zf.Close();
            }
            return al;
        }

        public Hashtable Unzip(byte[] zipFile) {
                // Uses the directives, so only entries under a configured top-level folder are
                // returned.
                return Unzip(zipFile,true);
        }

        public Hashtable Unzip(byte[] zipFile, bool useDirectives) {
            Hashtable directives = new Hashtable();
            Hashtable unzipped = new Hashtable();
            byte[] fileData;

            // Directives are indexed by Name. A later directive with the same name overwrites an
            // earlier one, and the Hashtable matches names case-sensitively.
            if (useDirectives) {
                foreach (object obj in Directives) {
                    ZipDirective item = (ZipDirective)obj;
                    directives[item.Name] = item;
                }
            }

            using (MemoryStream z = new MemoryStream(zipFile))
            using (ZipInputStream stream = new ZipInputStream(z)) {
                ZipEntry nextEntry;
                while ((nextEntry = stream.GetNextEntry()) != null) {
                    if (!nextEntry.IsDirectory) {
                        // its a regular file.. make sure to copy to appropriate directory
                        string[] entrystring = nextEntry.Name.Split('/');

                        if (entrystring.Length >= 1) {
                            // The first path segment picks the directive: for the entry
                            // reports/a.txt, the name is reports.
                            string directiveName = entrystring[0];
                            ZipDirective directive = null;                                                            

                            string dir = string.Empty;
                            if (useDirectives) {
                             directive = (ZipDirective)directives[directiveName];
                             if (directive == null) {
                                 // Entries whose top-level folder has no directive are skipped
                                 // without reading their data.
                                 continue;
                             }
                             dir = directive.CopyToDirectory;
                            }

                            // With directives off, dir stays empty and the check runs against the
                            // current directory. In both cases, an entry whose path climbs out,
                            // such as reports/../../x.txt, is skipped.
                            if (!IsInsideDirectory(dir, nextEntry.Name)) {
                                continue;
                            }

                            if (directive != null || useDirectives == false) {
                                using (MemoryStream fileStream = new MemoryStream()) {
                                    // WriteToStream reads only the current entry, because
                                    // ZipInputStream's Read stops at the end of that entry.
                                    WriteToStream(fileStream, stream);
                                    fileStream.Flush();

                                    fileData = fileStream.ToArray();
                                    // Empty files are left out of the result.
                                    if (fileData != null && fileData.Length != 0) {
                                        // The key keeps the entry's full name under the directory.
                                        // The directive reports with CopyToDirectory C:\out and
                                        // the entry reports/a.txt give the key
                                        // C:\out\reports/a.txt; without directives, the key is
                                        // just the entry name.
                                        unzipped[Path.Combine(dir, nextEntry.Name)] = fileData;
                                    }
                                    fileStream.Close();
                                }
                            }
                        }
                    }
                } // while.
            }

            return unzipped;
        }

        public static void Save(string path, byte[] data) {
            path = path.ThrowIfNotValidFilePath();
            // The parent folder is created when it is missing, and FileMode.Create overwrites any
            // existing file.
            string dir = Directory.GetParent(path).FullName;
            if (!Directory.Exists(dir)) {
                Directory.CreateDirectory(dir);
            }
            using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write)) {
                fs.Write(data, 0, data.Length);
            }
        }

        /// <summary>
        /// Takes a hash table of relative path and file data, compresses to memory using key as path.
        /// </summary>
        /// <param name="zipContents"></param>
        /// <returns></returns>
        public static byte[] Zip(Hashtable zipContents) {
            return Zip(zipContents, true);
        }

        public static byte[] Zip(Hashtable zipContents, bool stripPathFromKeys) {
            byte[] returnBytes = null;
            using (MemoryStream p = new MemoryStream()) {
                using (ZipOutputStream s = new ZipOutputStream(p)) {

                    foreach (string key in zipContents.Keys) {
                        ZipEntry entry = new ZipEntry(stripPathFromKeys ? Path.GetFileName(key) : key);
                        byte[] fileData = (byte[])zipContents[key];
                        s.PutNextEntry(entry);

                        s.Write(fileData, 0, fileData.Length);
                    }


                    // Finish the zip
                    s.Flush();
                    // Closing writes the archive's central directory, which must happen before
                    // ToArray for the bytes to form a complete archive. ToArray still works on a
                    // closed MemoryStream.
                    s.Close();

                    returnBytes = p.ToArray();
                }
            }

            return returnBytes;
        }

        public static void SaveZip(string path, Hashtable zipContents) {
            SaveZip(path, zipContents, true);
        }
        /// <summary>
        ///  Takes a hash table of relative path and file data, compresses to path.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="zipContents"></param>
        public static void SaveZip(string path, Hashtable zipContents, bool stripPathFromKeys) {
            Save(path, Zip(zipContents, stripPathFromKeys));
        }
        public static void SaveZip(string path, Hashtable zipContents, bool stripPathFromKeys, string pwd) {
            Save(path, Zip(zipContents, stripPathFromKeys, pwd));
        }
        public static byte[] Zip(Hashtable zipContents, bool stripPathFromKeys, string pwd) {
            byte[] returnBytes = null;
            using (MemoryStream p = new MemoryStream()) {
                using (ZipOutputStream s = new ZipOutputStream(p)) {                    
                    // The password is set before any entry is added, so each entry is written with
                    // it.
                    s.Password = pwd;
                    foreach (string key in zipContents.Keys) {
                        ZipEntry entry = new ZipEntry(stripPathFromKeys ? Path.GetFileName(key) : key);
                        byte[] fileData = (byte[])zipContents[key];
                        s.PutNextEntry(entry);
                        s.Write(fileData, 0, fileData.Length);
                    }

                    // Finish the zip
                    s.Flush();
                    s.Close();

                    returnBytes = p.ToArray();
                }
            }
            return returnBytes;
        }
        #endregion

        #region Private Helpers
        private static bool IsInsideDirectory(string dir, string entryName) {
            // An empty dir stands for the current directory. A trailing separator is added so that
            // C:\out does not match a sibling such as C:\outside.
            string baseDir = Path.GetFullPath(string.IsNullOrEmpty(dir) ? "." : dir);
            if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString())) {
                baseDir += Path.DirectorySeparatorChar;
            }
            // GetFullPath resolves .. segments before the prefix test, and that test ignores case.
            string target = Path.GetFullPath(Path.Combine(baseDir, entryName));
            return target.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase);
        }

        private void WriteToStream(Stream stream, ZipInputStream zipstream) {
            // Copies in 1024-byte chunks until Read returns 0.
            byte[] data = new byte[1024];
            int length;
            while ((length = zipstream.Read(data, 0, data.Length)) > 0) {
                stream.Write(data, 0, length);
            }
        }
        #endregion
    }
}
