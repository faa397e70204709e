/*
 * Stores duplicate-check records in two append-only files, DuplicateHistory001 and
 * DuplicateHistory002, each kept open for reading and writing from construction until Dispose.
 * Append writes one record at the end of the chosen file and returns the byte offset where it
 * starts. The caller keeps that file id and offset and later passes them to GetString, GetGuid or
 * GetDataDirectory to read back the MICR, GUID or data directory. A current record starts with an
 * escape character and version 2, then three strings; a record without that marker is read as an
 * older layout with only the MICR and GUID. ResetFile empties one file.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Syrinex.EvvaDex.Extensions;

namespace Syrinex.Capture.Utility
{
    /// <summary>
    /// Duplicate check history class (file based bidirectional IO)
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DuplicateCheckerHistory : IDisposable
    {
        /// <summary>
        /// Indexed by file id, 0 or 1, in the same order as HISTORY_FILES. A file id outside that
        /// range throws IndexOutOfRangeException, which each method's catch handles as its error
        /// result.
        /// </summary>
        private FileStream[] _historyFiles;
        private string       _historyPath = "";
        private string[]     HISTORY_FILES = {"DuplicateHistory001", "DuplicateHistory002"};

        /// <summary>
        /// Number of history files, so valid file ids run from 0 to HistoryFileCount - 1.
        /// </summary>
        public byte HistoryFileCount => (byte)HISTORY_FILES.Length;

        /// <summary>
        /// BinaryWriter's default UTF-8 encoding writes this character as the single byte 0x1B.
        /// Readers peek for this marker to tell a versioned record from an older one.
        /// </summary>
        private const char  _VersionIndicator = '\x1B';
        private const short _VersionNumber = 2;

        /// <summary>
        /// constructor
        /// </summary>
        public DuplicateCheckerHistory()
        {
			InitializeFiles();
		}

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="historyPath">directory path to history files</param>
		public DuplicateCheckerHistory(string historyPath)
		{
            _historyPath = historyPath;
			InitializeFiles();
		}

        /// <summary>
        /// open the history files with read/write access
        /// </summary>
		public void InitializeFiles()
		{
			// An empty path is not created. The files then open in the current directory, because
			// Path.Combine with an empty first part returns just the file name.
			if (!string.IsNullOrEmpty(_historyPath) && !Directory.Exists(_historyPath))
			{
                Directory.CreateDirectory(_historyPath);
			}

            _historyFiles = new FileStream[HISTORY_FILES.Length];

            for (byte i = 0; i < HISTORY_FILES.Length; i++)
            {
				const int MAX_FILE_OPEN_TRIALS = 10;

				// Each file gets up to 10 attempts, 0.5 s apart, about 5 s in total. Only
				// IOException is retried.
				for (int ii = 0; ii < MAX_FILE_OPEN_TRIALS; ii++)
                {
                    try
                    {
						_historyFiles[i] = new FileStream(Path.Combine(_historyPath, HISTORY_FILES[i]), FileMode.OpenOrCreate, FileAccess.ReadWrite);
					}
					catch (IOException e)
					{
						Trace.WriteLine(e.ToString(), "Verbose");
						
						Thread.Sleep(500);	// Wait 0.5 sec

						// The last failure is rethrown, so construction fails instead of leaving a
						// null stream in the array.
						if (ii == MAX_FILE_OPEN_TRIALS - 1)
						{
							throw;
						}
						continue;
					}
					// Reached only after a successful open, which ends the retries for this file.
					break;

				}
			}
		}

        /// <summary>
        /// append new history string
        /// </summary>
        /// <param name="MICR">MICR string</param>
        /// <param name="GUID">GUID string</param>
        /// <param name="fileID">history file id</param>
        /// <param name="DataDirectory">data directory</param>
        /// <returns>new history address</returns>
        public long Append(string MICR, string GUID, byte fileID, string DataDirectory)
        {
            try
            {
                DupTrace.TraceStart("Append()");

                DupTrace.Trace("Append(), Arguments: MICR=" + MICR.ToString()  +
                                            ", GUID=" + GUID.ToString()  + 
                                            ", FileID=" + fileID.ToString());

				// The file's length on disk before writing becomes the new record's offset. Every
				// Append flushes, so this length matches the stream's end.
				long fileSize = new FileInfo(Path.Combine(_historyPath, HISTORY_FILES[fileID])).Length;

				// The writer is not disposed, because disposing it would close the shared
				// FileStream kept in _historyFiles.
				var bw = new BinaryWriter(_historyFiles[fileID]);
				bw.Seek(0, SeekOrigin.End);

				// Record layout: 1 marker byte, a 2-byte version, then MICR, GUID and
				// DataDirectory, each as a length-prefixed UTF-8 string. MICR "12345", a
				// 36-character GUID and an empty directory take 1 + 2 + 6 + 37 + 1 = 47 bytes, so
				// the next record starts 47 bytes later.
				bw.Write(_VersionIndicator);
				bw.Write(_VersionNumber);
				bw.Write(MICR);
				bw.Write(GUID);
				bw.Write(DataDirectory);
				bw.Flush();

                DupTrace.TraceStop("Append()");

                return (fileSize);
            }
            catch (Exception ex)
            {
                DupTrace.TraceError("Exception during Append(): " + ex.ToString());
                // Errors are rethrown as a plain Exception carrying the original message, so
                // callers see the failure rather than receiving an offset.
                throw new Exception("Duplicate history file error (" + ex.Message + ")");
            }
        }

        /// <summary>
        /// get MICR value by file id and offset
        /// </summary>
        /// <param name="fileID">history file id</param>
        /// <param name="historyOffset">history file offset</param>
        /// <returns>MICR string</returns>
		public string GetString(byte fileID, long historyOffset)
		{
            string returnString;

            try
            {
                DupTrace.TraceStart("GetString()");

                DupTrace.Trace("GetString() Arguments: FileID=" + fileID.ToString()  + 
                                            ", HistoryOffset=" + historyOffset.ToString());

				// The offset must be one that Append returned for this file; any other position
				// reads whatever bytes lie there.
				_historyFiles[fileID].Seek(historyOffset, SeekOrigin.Begin);

				BinaryReader rd0 = new BinaryReader(_historyFiles[fileID]);
				char vi = (char)rd0.PeekChar();

				if (vi == _VersionIndicator)
				{
					// The readers here are not disposed, because that would close the shared
					// FileStream.
					BinaryReader rd = new BinaryReader(_historyFiles[fileID]);
					vi = rd.ReadChar();
					var vn = rd.ReadInt16();

					DupTrace.TraceStop("GetString()");

					// Any version other than 2 gives an empty string.
					if (vn == _VersionNumber)
					{
						string MICR = rd.ReadString();

						returnString = MICR;
					}
					else
					{
						returnString = "";
					}
				}
				else
				{
					//	Version 1, no version indicator

					_historyFiles[fileID].Seek(historyOffset, SeekOrigin.Begin);
					BinaryReader rd = new BinaryReader(_historyFiles[fileID]);

					DupTrace.TraceStop("GetString()");

					// An older-layout offset at or past the end of the file yields an empty string
					// instead of an end-of-stream exception.
					if (_historyFiles[fileID].Position < _historyFiles[fileID].Length)
					{
						returnString = rd.ReadString();
					}
                    else
                    {
                        returnString = "";
                    }
				}
            }
            catch (Exception ex)
            {
                DupTrace.TraceError("Exception during GetString(): " + ex.ToString());
                // Read failures are logged and return an empty string, so a failed read looks the
                // same as an empty value.
                returnString = "";
            }

            return(returnString);
		}

        /// <summary>
        /// retrieve the guid string from history
        /// </summary>
        /// <param name="fileID">file id</param>
        /// <param name="historyOffset">history file offset</param>
        /// <returns>guid string</returns>
        public string GetGuid(byte fileID, long historyOffset)
        {
            string returnString;

            try
            {
				DupTrace.TraceStart("GetGuid()");

                DupTrace.Trace("GetGuid() Arguments: FileID=" + fileID.ToString()  + 
                                              ", HistoryOffset=" + historyOffset.ToString());

				_historyFiles[fileID].Seek(historyOffset, SeekOrigin.Begin);

				BinaryReader rd0 = new BinaryReader(_historyFiles[fileID]);
				char vi = (char)rd0.PeekChar();

				if (vi == _VersionIndicator)
				{
					BinaryReader rd = new BinaryReader(_historyFiles[fileID]);
					vi = rd.ReadChar();
					var vn = rd.ReadInt16();

					DupTrace.TraceStop("GetGuid()");

					if (vn == _VersionNumber)
					{
						// The MICR is read only to move past it to the GUID.
						string MICR = rd.ReadString();
						string GUID = rd.ReadString();

						returnString = GUID;
					}
					else
					{
						returnString = "";
					}
				}
				else
				{
					//	Version 1, no version indicator

					_historyFiles[fileID].Seek(historyOffset, SeekOrigin.Begin);
					BinaryReader rd = new BinaryReader(_historyFiles[fileID]);
					var str = rd.ReadString();
					// The older layout skips the MICR by its character count plus one length byte,
					// so "12345" is skipped as 6 bytes. That equals its written size when the
					// prefix is one byte and each character is one byte.
					_historyFiles[fileID].Seek(historyOffset + str.Length + 1 /* ("MICR") */, SeekOrigin.Begin);

					DupTrace.TraceStop("GetGuid()");
					returnString = rd.ReadString();
				}
            }
            catch (Exception ex)
            {
                DupTrace.TraceError("Exception during GetGuid(): " + ex.ToString());
                returnString = "";
            }

            return returnString;
        }

        /// <summary>
        /// retrieve the data dirctory string from history
        /// </summary>
        /// <param name="fileID">history file id</param>
        /// <param name="historyOffset">history file offset</param>
        /// <returns>historical data directory</returns>
        public string GetDataDirectory(byte fileID, long historyOffset)
        {
            try
            {
                DupTrace.TraceStart("GetDataDirectory()");

                DupTrace.Trace("GetDataDirectory() Arguments: FileID=" + fileID.ToString()  + 
                                                           ", HistoryOffset=" + historyOffset.ToString());

				_historyFiles[fileID].Seek(historyOffset, SeekOrigin.Begin);

				BinaryReader rd0 = new BinaryReader(_historyFiles[fileID]);
				char vi = (char)rd0.PeekChar();

				if (vi == _VersionIndicator)
				{
					BinaryReader rd = new BinaryReader(_historyFiles[fileID]);
					vi = rd.ReadChar();
					var vn = rd.ReadInt16();

					DupTrace.TraceStop("GetDataDirectory()");
					if (vn == _VersionNumber)
					{
						string MICR = rd.ReadString();
						string GUID = rd.ReadString();
						string DataDirectory = rd.ReadString();

						return DataDirectory;
					}

					return "";
				}

				//  Version 1, no version indicator

				DupTrace.TraceStop("GetDataDirectory()");
				// Older-layout records carry no data directory, so they give an empty string.
				return "";
            }
            catch (Exception ex)
            {
                DupTrace.TraceError("Exception during GetDataDirectory(): " + ex.ToString());
                return "";
            }
		}

        /// <summary>
        /// reset history file.
        /// </summary>
        /// <param name="fileID">file id</param>
		public void ResetFile(byte fileID)
		{
            try
            {
                DupTrace.TraceStart("ResetFile()");

                DupTrace.Trace("ResetFile() Arguments: FileID=" + fileID.ToString());

                // Closing and reopening with FileMode.Truncate empties the file on disk. Offsets
                // that Append returned earlier for this file no longer point at records.
                _historyFiles[fileID].Close();

                _historyFiles[fileID] = new FileStream(Path.Combine(_historyPath, HISTORY_FILES[fileID]), FileMode.Truncate, FileAccess.ReadWrite);

                DupTrace.TraceStop("ResetFile()");
            }
            catch (Exception ex)
            {
                // Failures are logged only; the caller is not told the reset failed.
                DupTrace.TraceError("Exception during ResetFile(): " + ex.ToString());
            }
        }

        /// <summary>
        /// close file handles
        /// </summary>
		public void Dispose()
		{
            // Each stream is closed separately, so an IOException on one does not keep the others
            // from closing.
            for(byte i = 0; i < HISTORY_FILES.Length; i++)
            {
                try
                {
                    _historyFiles[i].Close();
                }
                catch(IOException e)
                {
                    Trace.WriteLine(e.ToString(), "Verbose");
                }
            }
        }
    }
}
