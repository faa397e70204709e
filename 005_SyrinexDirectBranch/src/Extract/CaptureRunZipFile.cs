/*
 * Stores capture runs as XML entries inside a password-protected zip archive, with one entry per
 * run named after the run's Guid, such as "<guid>.xml". The constructor creates an empty archive
 * if none exists. It also opens a companion ".loc" file, which stays open until Dispose closes and
 * deletes it. Each add, read or remove call reopens the archive from disk and sets the password,
 * and writes save it again, so no zip handle is kept between calls. Read failures come back inside
 * SerializedInstance results rather than being thrown, except a wrong password during enumeration.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Syrinex.EvvaDex.Extensions;
using Ionic.Zip;

namespace Syrinex.Direct.Branch.Extract {
    public class CaptureRunZipFile : ICaptureRunZip, IDisposable {

        private string FileName;
        private string LockFileName;
        private Stream _FileStream;
        private string Password = string.Empty;
        /// <summary>
        /// One serializer for CaptureRun is built per instance and reused by every add and read.
        /// </summary>
        private XmlSerializer RunSerializer = new XmlSerializer(typeof(CaptureRun));

        public CaptureRunZipFile(string fileName, string pwd) {
            FileName = fileName.ThrowIfNotValidFilePath();
            LockFileName = string.Format("{0}.loc", fileName);
            Password = pwd;
            // Saving an empty ZipFile gives later ZipFile.Read calls a valid archive to open.
            if (!File.Exists(fileName))
                using (var zip = new ZipFile())
                    zip.Save(fileName);
            // The handle is opened with FileShare.Read, so while this object lives, other openers
            // of the same ".loc" path can only read it.
            _FileStream = File.Open(LockFileName, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Read);
        }

        public CaptureRunZipFile(CaptureRunZipInfo zipInfo) : this(zipInfo.FileName, zipInfo.Password) { }

        #region ICaptureRunZip Members

        public int Percentage {
            get { return 0; }
        }

        public void AddRun(CaptureRun run) {
            // Items whose front bitonal image is not set are switched to inline images before the
            // run is serialized.
            foreach (CaptureItemBase item in run.Items) 
                if (!item.FrontBitonalImageSet) 
                    item.SetImagesInline(true);
            using (var zip = ZipFile.Read(FileName)) {
                using (var ms = new MemoryStream()) {
                    RunSerializer.Serialize(ms, run);
                    // Rewinding puts the stream back at its start so the entry content is read
                    // from the beginning of the serialized XML.
                    ms.Position = 0;
                    zip.Password = Password;
                    try {
                        // Adding a name that already exists raises ArgumentException, which is
                        // rethrown as DuplicateZipEntryException.
                        zip.AddEntry(GetFileName(run), ms);
                    } catch (ArgumentException x) {
                        throw new DuplicateZipEntryException(x);
                    }
                    zip.Save();
                }
            }
        }

        public static string GetFileName(Guid id) {
            return string.Format("{0}.xml", id);
        }

        public static string GetFileName(CaptureRun run) {
            return GetFileName(run.Id);
        }

        /// <summary>
        /// The using block sits inside the iterator, so the archive stays open while the caller
        /// iterates and closes only when enumeration ends or is disposed.
        /// </summary>
        public IEnumerable<SerializedInstance<CaptureRun>> GetCaptureRuns() {
            using (var zip = ZipFile.Read(FileName)) {
                zip.Password = Password;
                foreach (var entry in zip.Entries) {
                    var si = new SerializedInstance<CaptureRun>();
                    si.Name = entry.FileName;
                    // Only a bad password aborts the enumeration; any other extraction or XML
                    // failure is recorded in si.Error and the entry is still yielded.
                    try {
                        using (var ms = new MemoryStream()) {
                            entry.Extract(ms);
                            ms.Position = 0;
                            si.Instance = (CaptureRun)RunSerializer.Deserialize(ms);
                        }
                    } catch (BadPasswordException x) {
                        throw new ZipFileException("Invalid Password.", x) { FileName = entry.FileName };
                    } catch (Exception x) {
                        si.Error = new ZipFileException("Cannot deserialize run.", x) { FileName = entry.FileName };
                    }
                    yield return si;
                }
            }
        }

        public SerializedInstance<CaptureRun> GetRun(Guid id) {
            using (var zip = ZipFile.Read(FileName)) {
                zip.Password = Password;
                // The indexer gives null for an unknown name, and that case becomes a "Run not
                // found." result instead of an exception.
                var entry = zip[GetFileName(id)];
                if (entry == null)
                    return new SerializedInstance<CaptureRun> {
                        Name = GetFileName(id),
                        Error = new ZipFileException("Run not found.", null) { FileName = GetFileName(id) }
                    };
                return GetRun(entry);
            }
        }

        /// <summary>
        /// Any failure here, including a bad password, is caught and stored in Error rather than
        /// thrown.
        /// </summary>
        protected SerializedInstance<CaptureRun> GetRun(ZipEntry entry) {
            var si = new SerializedInstance<CaptureRun>();
            si.Name = entry.FileName;
            try {
                using (var ms = new MemoryStream()) {
                    entry.Extract(ms);
                    ms.Position = 0;
                    si.Instance = (CaptureRun)RunSerializer.Deserialize(ms);
                }
            } catch (Exception x) {
                si.Error = new ZipFileException("Error Reading Zip File.", x) { FileName = entry.FileName };
            }
            return si;
        }

        public void RemoveRun(Guid id) {
            using (var zip = ZipFile.Read(FileName)) {
                zip.Password = Password;
                // The entry name is derived from the id the same way AddRun names it.
                zip.RemoveEntry(GetFileName(id));
                zip.Save();
            }
        }

        #endregion

        #region IDisposable Members

        ~CaptureRunZipFile() {
            Dispose(false);
        }

        public void Dispose() {
            Dispose(false);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Setting the field to null after closing means the ".loc" file is deleted at most once;
        /// errors from the delete are ignored.
        /// </summary>
        private void Dispose(bool disposing) {
            if (_FileStream != null) {
                _FileStream.Dispose();
                _FileStream = null;
                try {
                    File.Delete(LockFileName.ThrowIfNotValidFilePath());
                } catch { }
            }
        }

        #endregion
    }

    /// <summary>
    /// Carries the name of the zip entry that failed alongside the message and inner exception.
    /// </summary>
    public class ZipFileException : ApplicationException {
        public ZipFileException(string message, Exception innerException) : base(message, innerException) { }

        public string FileName;

    }
}
