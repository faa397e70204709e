/*
 * Sends a batch of document image files to a local recognition engine session and collects the
 * results into an array of `EngineResult` objects, one per file. Callers call `StartEngine` first
 * to open the session and set `MEngineOpen`, then `Multysend`, then `CloseEngine`. `Multysend`
 * throttles on the engine's watermark: it sends until the value reaches a limit, drains results
 * until the value falls, and repeats. Each send and receive goes through a switch on `SendMode`,
 * so the send path and the receive path always match. Small fixed-size containers hold
 * per-document detector values and fields, and two `IEventLogger` implementations either discard
 * messages or write them to the Windows event log.
 */
using System;
using System.Diagnostics;
using System.IO;
using SyvaLor.Log;
using SyvaLor.Results;
using SyvaLor.Types;

namespace SyvaLor
{
    /// <summary>
    /// Holds 18 integer slots, each starting at 100. The indexer uses `DetectorType.GetHashCode()`
    /// as the array index, so a type whose hash falls outside 0..17 throws
    /// `IndexOutOfRangeException`.
    /// </summary>
    public class DetectorsList
    {
        private readonly int[] _detectors = new int[18];

        public DetectorsList()
        {
            for (int i = 0; i < _detectors.Length; i++)
            {
                _detectors[i] = 100;
            }
        }

        public int this[DetectorType type]
        {
            get { return (_detectors[type.GetHashCode()]); }
            set { _detectors[type.GetHashCode()] = value; }
        }
    }

    public class EngineResult
    {
        /// <summary>
        /// Creates both lists up front so callers can index `Detectors` and `Fields` straight away,
        /// unless the properties are later replaced with null.
        /// </summary>
        public EngineResult()
        {
            Detectors = new DetectorsList();
            Fields = new FieldsList();
        }

        public DetectorsList Detectors { get; set; }
        public string DocName { get; set; }
        public FieldsList Fields { get; set; }
        public string OrigName { get; set; }
    }

    public class Field
    {
        public uint Flag { get; set; }
        public uint Grade { get; set; }
        public int Score { get; set; }
        public string Value { get; set; }
        public int X1 { get; set; }
        public int X2 { get; set; }
        public int Y1 { get; set; }
        public int Y2 { get; set; }
    }

    public class FieldsList
    {
        /// <summary>
        /// Seven `Field` objects are created in the constructor, so no slot is ever null.
        /// </summary>
        private readonly Field[] _fields = new Field[7];

        public FieldsList()
        {
            for (int i = 0; i < _fields.Length; i++)
            {
                _fields[i] = new Field();
            }
        }

        /// <summary>
        /// This indexer is read-only and returns the stored `Field` object itself, so callers fill
        /// results by setting its properties in place.
        /// </summary>
        public Field this[FieldType type]
        {
            get { return (_fields[type.GetHashCode()]); }
        }
    }

    /// <summary>
    /// Accepts and discards every message, for callers that need an `IEventLogger` but no logging.
    /// </summary>
    public class NoLogger : IEventLogger
    {
        public void LogError(string msg, int code)
        {
        }

        public void LogEvent(EventLogEntryType type, string msg, int code)
        {
        }
    }

    internal class EventLogger : IEventLogger
    {
        private readonly EventLog _log;

        internal EventLogger(string sourceName)
        {
            _log = new EventLog("") { Source = sourceName };
        }

        /// <summary>
        /// Forwards to `LogEvent` with the `Error` entry type.
        /// </summary>
        public void LogError(string msg, int code)
        {
            LogEvent(EventLogEntryType.Error, msg, code);
        }

        public void LogEvent(EventLogEntryType type, string msg, int code)
        {
            _log.WriteEntry(msg, type, code);
        }
    }

    public class GeneralInterface
    {
        #region Fields

        public bool MEngineOpen; // engine is opened

        private IOrbocar _mOnlineEltalinInst;

        #endregion Fields

        #region Methods
        
        /// <summary>
        /// Every loop in `Multysend` checks this flag. Once it turns false, sending and draining
        /// stop, but the final loop still receives results for every document already sent.
        /// </summary>
        public bool BActiveSession = true;
        /// <summary>
        /// Returns 0 when no session is open. `MEngineOpen` is cleared only when `CloseSession`
        /// reports 0, so a failed close leaves the flag set and a later call can retry.
        /// </summary>
        public int CloseEngine()
        {
            int iRet = 0;
            if (MEngineOpen)
            {
                iRet = EltalinSession.CloseSession(ref _mOnlineEltalinInst);
                if (iRet == 0)
                {
                    MEngineOpen = false;
                }
            }
            return (iRet);
        }

        /// <summary>
        /// `result` must have at least `pFiles.Length` slots, and in the default mode `refs` must
        /// too. Missing result entries are created here. The return value is the code from the last
        /// send, or from `GetDpm` if nothing was sent, or -1 if any exception was thrown.
        /// </summary>
        public int Multysend(EngineResult[] result, SendMode mode, string directory,
                   FileInfo[] pFiles, string[] refs,
                   bool pMultiDone)
        {
            int cnt = 0;
            int i = 0;
            int iRet = -1;
            try
            {
                // Regular mode switches the engine to multi mode unless the caller says that is
                // already done. Every other mode resets the run mode.
                if (mode == SendMode.Regular)
                {
                    if (!pMultiDone)
                        iRet = _mOnlineEltalinInst.SetRunMode(RunMode.OrbocarRunmodeMulti);
                }
                else
                    iRet = _mOnlineEltalinInst.SetRunMode(RunMode.OrbocarResetRunmode);
                int current, capacity, softLimit;
                iRet = _mOnlineEltalinInst.GetDpm(out current, out capacity, out softLimit);
                bool watermarkFailed = false;
                while (BActiveSession)
                {
                    while (BActiveSession)
                    {
                        int watermark;
                        int wmRet = _mOnlineEltalinInst.GetWatermark(out watermark);
                        // Sending pauses when the watermark query fails or the watermark reaches
                        // 24.
                        if (wmRet != 0 || watermark >= 24)
                        {
                            watermarkFailed = wmRet != 0;
                            break;
                        }
                        if (cnt < pFiles.Length)
                        {
                            string docName = pFiles[cnt].Name;
                            if (result[cnt] == null)
                            {
                                result[cnt] = new EngineResult();
                            }
                            result[cnt].DocName = docName;
                            byte[] imgBuf = GetFileData(pFiles[cnt].FullName);
                            // `i` counts documents sent whose results have not yet been received.
                            // It rises here and falls once for each `RecvAll` call.
                            ++i;
                            switch (mode)
                            {
                            case SendMode.Regular:
                                iRet = _mOnlineEltalinInst.AdvSendWithMicr(docName,
                                    imgBuf, imgBuf.Length, "",
                                    "Default", "",
                                    DocSign.DocSignUnsigned, "",
                                    "", AppType.OrbocarApptypePod,
                                    null, 0, "0", "0"
                                    );
                                break;
                            case SendMode.Serial:
                                iRet = _mOnlineEltalinInst.IcrSend(docName, imgBuf, imgBuf.Length, 0);
                                break;
                            default:
                                // The default mode uses `refs[cnt]` as the issued name and drops
                                // `PPaySend`'s return code, so `iRet` keeps its earlier value.
                                PPaySend(docName, imgBuf, imgBuf.Length,
                                    refs[cnt], "Default"
                                    );
                                break;
                            }
                            cnt++;
                        }
                        else
                        {
                            break;
                        }
                    }
                    // All files sent, or the watermark query failed: skip draining here and let the
                    // tail loop collect the rest.
                    if (cnt >= pFiles.Length || watermarkFailed)
                    {
                        break;
                    }
                    // Drains one result per pass while the watermark stays above 16, then goes
                    // back to sending. A failed watermark query also ends the drain.
                    while (true)
                    {
                        int watermark;
                        if (!BActiveSession || _mOnlineEltalinInst.GetWatermark(out watermark) != 0 || watermark <= 16)
                        {
                            break;
                        }
                        --i;
                        RecvAll(result, mode);
                    }
                }
                // Receives whatever is still outstanding. For example, with 3 files and a
                // watermark that never reaches 24, all three are sent with `i` at 3 and no
                // draining happens, so this loop calls `RecvAll` three times.
                while (i-- > 0)
                {
                    RecvAll(result, mode);
                }
            }
            catch
            {
                // A failure anywhere in the batch is returned as -1, not as the last call's code.
                iRet = -1;
            }
            return (iRet);
        }

        public int StartEngine()
        {
            try
            {
                EltalinSession.ConnectionData connData = new EltalinSession.ConnectionData
                                          {
                                              Server = "localhost",
                                              Port = "6000",
                                              User = "orbodca",
                                              Pass = "<PASSWORD>",
                                              Version = "2.1"
                                          };
                _mOnlineEltalinInst = EltalinSession.OpenSession(connData);
                // Set only after OpenSession returns; a EltalinCarException leaves the flag
                // unchanged and returns the engine's error code.
                MEngineOpen = true;
            }
            catch (EltalinCarException ex)
            {
                return ex.GetErrorCode();
            }
            return 0;
        }

        private static byte[] GetFileData(string currentFile)
        {
            // Opened read-only, and the stream is disposed when the method returns.
            using (FileStream sourceStream = new FileStream(currentFile, FileMode.Open, FileAccess.Read))
            {
                // The buffer size comes from the stream length. The `(int)` cast assumes the file
                // is smaller than 2 GB.
                var bytes = new byte[sourceStream.Length];
                var length = (int)sourceStream.Length;
                int remainingByte = length;
                int index = 0;
                while (remainingByte > 0)
                {
                    // `Read` may return fewer bytes than requested, so the loop continues until
                    // the buffer is full. If the stream ends early (a return of 0), the remaining
                    // bytes stay zero.
                    int readByte = sourceStream.Read(bytes, index, remainingByte);
                    if (readByte == 0)
                        break;
                    index += readByte;
                    remainingByte -= readByte;
                }
                return (bytes);
            }
        }

        private static s_ppay_params GetPPayParams(string imgName, byte[] imgBuf, int imgLen,
                                            string issuedName, string scanner)
        {
            var tmpParams = new s_ppay_params
                            { batch_id = "fff", docname = imgName, doctype = 0, flags = 0,
                                img = System.Text.Encoding.Default.GetString(imgBuf),
                                imglen = (uint)imgLen, issued_name = issuedName, scan_name = scanner,
                                thresh = 100
                            };
            return (tmpParams);
        }

        private int PPaySend(string imgName, byte[] imgBuf, int imgLen,
            string issuedName, string scanner)
        {
            s_ppay_params pParams = GetPPayParams(imgName, imgBuf, imgLen,
                                 issuedName, scanner);
            return (_mOnlineEltalinInst.PpaySend(pParams));
        }

        /// <summary>
        /// Picks the receive function that matches the send call `Multysend` used for the same
        /// mode.
        /// </summary>
        private void RecvAll(EngineResult[] result, SendMode mode)
        {
            switch (mode)
            {
            case SendMode.Regular:
                RecvGeneral(result);
                break;
            case SendMode.Serial:
                RecvSerial(result);
                break;
            default:
                RecvPayee(result);
                break;
            }
        }

        /// <summary>
        /// Casting to the concrete `Orbocar` class throws `InvalidCastException` if the session is
        /// some other `IOrbocar`. Inside `Multysend`, that exception is caught and reported as -1.
        /// </summary>
        private void RecvGeneral(EngineResult[] result)
        {
            ((Orbocar)_mOnlineEltalinInst).GetXmlResultByFunction(0, MultiResultFunctions.AiqaAdv, result);
        }

        private void RecvPayee(EngineResult[] result)
        {
            ((Orbocar)_mOnlineEltalinInst).GetXmlResultByFunction(0, MultiResultFunctions.PPayRecv, result);
        }

        private void RecvSerial(EngineResult[] result)
        {
            ((Orbocar)_mOnlineEltalinInst).GetXmlResultByFunction(0, MultiResultFunctions.AdvRecv, result);
        }

        #endregion Methods


    }
}
