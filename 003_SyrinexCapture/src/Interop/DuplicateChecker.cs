/*
 * Exposes a duplicate-item check to COM clients by wrapping a Utility.DuplicateChecker (_dc) and
 * saving it between runs. Initialize restores _dc from a BinaryFormatter file named
 * DuplicateChecker under the history folder, or creates a fresh one; Serialize writes it back.
 * Search and Insert work as a pair: Search records its lookup result in _insertIndex, and Insert
 * adds the MICR only when that recorded result is negative, deriving the insert position from it.
 * Until Initialize sets _dc, and after Dispose, the other calls do nothing or return false.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using Syrinex.Capture.Utility;
using Syrinex.EvvaDex.Extensions;

namespace Syrinex.Capture.Interop
{
	/// <summary>
	/// COM interface wrapper for "DuplicateChecker"
	/// </summary>
	[GuidAttribute("F2292B30-4328-4db7-94E2-BABCFB446234"),
	ProgId("Syrinex.Capture.Interop.DuplicateChecker"),
	ClassInterface(ClassInterfaceType.None)]
    public class DuplicateChecker : _DuplicateChecker, IDisposable
	{
        /// <summary>
        /// Null before Initialize and after Dispose. The members below check it before use.
        /// </summary>
        internal Utility.DuplicateChecker _dc;
        /// <summary>
        /// Result of the latest Search; -1 until the first Search, and Insert does not change it.
        /// An Insert with no prior Search therefore uses position Abs(-1) - 1 = 0.
        /// </summary>
        internal int _insertIndex;
        /// <summary>
        /// Empty until SetHistoryPath or Initialize fills it.
        /// </summary>
        internal string _historyPath;

        /// <summary>
        /// DuplicateChecker object
        /// </summary>
        public Utility.DuplicateChecker DupChecker
        {
			get { return _dc; }
		}

        /// <summary>
        /// constructor
        /// </summary>
        public DuplicateChecker()
        {
            _insertIndex = -1;
            _dc = null;
            _historyPath = string.Empty;
        }

        /// <summary>
        /// initialize and restore duplicate checker object from file
        /// </summary>
        /// <returns>true/false</returns>
        public bool Initialize()
        {
            Utility.DupTrace.Trace("Initializing DuplicateChecker");

            // Any existing checker is dropped first, so a repeat call restores from the file
            // again.
            _dc = null;
            if (_historyPath == string.Empty)
            {
                // This is a relative path, so the folder resolves against the process's current
                // directory.
                _historyPath = @"DuplicateChecker\";
            }

			if (!Directory.Exists(_historyPath))
			{
                Directory.CreateDirectory(_historyPath);
			}

            string filePath = Path.Combine(_historyPath, "DuplicateChecker");
            // Assigned before deserializing. BinaryFormatter does not run the constructor that
            // takes the path, so a restored object never receives that argument.
            Utility.DuplicateChecker.staticHistoryPath = _historyPath;

            try
            {
                if (File.Exists(filePath))
                {
                    using (Stream stream = File.Open(filePath, FileMode.Open))
                    {
                        // A zero-length file is logged and left unread. The still-null _dc then
                        // leads to a new checker below.
                        if (new FileInfo(filePath).Length > 0)
                        {
                            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                            this._dc = (Utility.DuplicateChecker)bf.Deserialize(stream);
                            stream.Close();
                        }
                        else
                        {
                            DupTrace.TraceError($"Duplicate checker file is zero length.  Path = {filePath}");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A file that fails to deserialize is copied aside under a yyyyMMdd_HHmmss suffix,
                // so the next Serialize, which overwrites the original name, does not destroy it.
                string backupFilePath = $"{filePath}_{DateTime.Now.ToString("yyyyMMdd_HHmmss")}";
                try
                {
                    File.Copy(filePath, backupFilePath);
                }
                catch (Exception ex1)
                {
                    DupTrace.TraceError($"Could not save backup duplicate checker file.  Path = {filePath}{Environment.NewLine}Exception = {ex1.ToString()}");
                }

                DupTrace.TraceError($"Could not deserialize duplicate checker file (corrupt file).  Saved File = {backupFilePath}.{Environment.NewLine}Exception = {ex.ToString()}");
            }

            // A missing, empty or unreadable file all reach this point, so whenever Initialize
            // returns, _dc is set and the result is true.
            if (this._dc == null)
            {
                this._dc = new Utility.DuplicateChecker(this._historyPath);
            }

            return(true);
        }

        /// <summary>
        /// Set history size
        /// </summary>
        /// <param name="historySize">history size</param>
        public void SetHistorySize(double historySize)
        {
            if (_dc != null)
            {
                // The double from COM is truncated toward zero, so 1500.9 becomes 1500. Before
                // Initialize the value is dropped.
                this._dc.HistorySize = (long)historySize;
            }
        }

        /// <summary>
        /// Set history path
        /// </summary>
        /// <param name="path">path</param>
        public void SetHistoryPath(string path)
        {
            // Honoured only while _dc is null. Once Initialize has run, later calls leave the path
            // unchanged.
            if (this._dc == null)
            {
                this._historyPath = path;
            }
        }

        /// <summary>
        /// Search
        /// </summary>
        /// <param name="MICR">micr string</param>
        /// <returns>result(true/false)</returns>
        public bool Search(string MICR)
        {
            if (_dc != null)
            {
                // The raw result is kept for the following Insert. A negative value means the MICR
                // was not found.
                this._insertIndex = this._dc.Search(MICR);
                if(this._insertIndex < 0)
                {
                    return false;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Insert
        /// </summary>
        /// <param name="MICR">micr string</param>
        /// <param name="GUID">guid string</param>
        /// <returns>result(true/false)</returns>
        public bool Insert(string MICR, string GUID)
        {
            if (_dc != null)
            {
                // A found MICR, shown by a non-negative recorded result, blocks the insert.
                if (this._insertIndex >= 0)
                {
                    return false;
                }
                        
                // Blank or whitespace-only MICRs are not stored.
                if (MICR.Trim() == "")
                {
                    return false;
                }

                // A negative search result r maps to position |r| - 1, so r = -4 gives 3. This
                // matches the complement form ~3 = -4 used by ArrayList.BinarySearch. The position
                // stays in force until the next Search replaces _insertIndex.
                this._dc.Insert(MICR, GUID, Math.Abs(this._insertIndex) - 1);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Insert (Extended-version)
        /// </summary>
        /// <param name="MICR">micr string</param>
        /// <param name="GUID">guid string</param>
        /// <param name="DataDirectory">datadirectory string</param>
        /// <returns>result(true/false)</returns>
		public bool Insert(string MICR, string GUID, string DataDirectory)
		{
			if (_dc != null)
			{
				// Same checks and position rule as the two-argument Insert, with the data
				// directory passed along with the entry.
				if (this._insertIndex >= 0)
				{
					return false;
				}

				if (MICR.Trim() == "")
				{
					return false;
				}

				this._dc.Insert(MICR, GUID, Math.Abs(this._insertIndex) - 1, DataDirectory);
				return true;
			}
			return false;
		}

        /// <summary>
        /// flush all indices onto the ductionary index
        /// </summary>
        public void FlushIndexes()
        {
            if (this._dc != null)
            {
                // Delegates to the checker's Flush, and does nothing before Initialize.
                this._dc.Flush();
            }
        }

        /// <summary>
        /// serializing the duplicate checker object for backup purpose when the application terminates
        /// </summary>
        public void Serialize()
        {
            if (this._dc != null)
            {
                Utility.DupTrace.Trace("Saving DuplicateChecker");

                string path = this._historyPath.ThrowIfNotValidFolderPath();
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }

                // FileMode.Create replaces any previous save. This is why Initialize copies aside
                // a file it could not read.
                Stream stream = File.Open(Path.Combine(path, "DuplicateChecker"), FileMode.Create);
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                bf.Serialize(stream, this._dc);
                stream.Close();
            }
        }

        /// <summary>
        /// enables/disables the tracing from this object
        /// </summary>
        public void EnableTrace()
        {
            // Always enables logging; nothing in this class turns it off again.
            DupTrace.EnableLog(true);
        }

		/// <summary>
		/// release the duplicate checker
		/// </summary>
		public void Dispose()
		{
			// Nulling _dc after disposing makes later Search, Insert and Serialize calls return
			// false or do nothing, and makes a second Dispose harmless.
			if(_dc != null)
			{
				_dc.Dispose();
				_dc = null;
			}
		}


	}  
}
