/*
 * Declares the entry points of the native duplicate-detection library, all with the stdcall
 * convention. CreateDupDetectContext returns an IntPtr handle that most other calls take as their
 * first argument, so one context carries a connection, a job and its results between calls. String
 * parameters are copied to native memory for the call, while StringBuilder parameters act as
 * output buffers the library writes into, limited by each builder's Capacity, which must be set
 * beforehand.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace Syrinex.VectorDuplicateDetection.Interop
{
    /// <summary>
    /// Holds only static extern declarations, so no instance is ever needed.
    /// </summary>
    internal class NativeMethods
    {
        #region Native Methods

        /// <summary>
        /// The library is found through the normal search path when a method here is first called;
        /// if it cannot be loaded, that call throws DllNotFoundException.
        /// </summary>
        private const string _eddDllName = "DupDetect.dll";

        [DllImport(_eddDllName, EntryPoint = "CreateDupDetectContext", CallingConvention = CallingConvention.StdCall)]
        internal static extern IntPtr CreateDupDetectContext();

        [DllImport(_eddDllName, EntryPoint = "InitializeDupDetect", CallingConvention = CallingConvention.StdCall)]
        internal static extern int InitializeDupDetect(IntPtr context, string server, int port);

        [DllImport(_eddDllName, EntryPoint = "ResetDupDetect", CallingConvention = CallingConvention.StdCall)]
        internal static extern int ResetDupDetect(IntPtr context);

        [DllImport(_eddDllName, EntryPoint = "DestroyDupDetectContext", CallingConvention = CallingConvention.StdCall)]
        internal static extern int DestroyDupDetectContext(IntPtr context);

        [DllImport(_eddDllName, EntryPoint = "StartDupDetJob", CallingConvention = CallingConvention.StdCall)]
        internal static extern int StartDupDetJob(IntPtr context, string workDate, string batch, string siteId, int requestResults, int useSir, int createReport, int skipMissingSerial, int allowDuplicateJob, string institution);

        [DllImport(_eddDllName, EntryPoint = "UpdateDupDetJob", CallingConvention = CallingConvention.StdCall)]
        internal static extern int UpdateDupDetJob(IntPtr context, StringBuilder batch);

        [DllImport(_eddDllName, EntryPoint = "GetDupDetJobStatus", CallingConvention = CallingConvention.StdCall)]
        internal static extern int GetDupDetJobStatus(IntPtr context, int processed, int hitCount, int pendingCount);

        /// <summary>
        /// The library writes the out ints; each StringBuilder needs enough Capacity for its text
        /// before the call.
        /// </summary>
        [DllImport(_eddDllName, EntryPoint = "GetDupDetResults", CallingConvention = CallingConvention.StdCall)]
        internal static extern int GetDupDetResults(
            IntPtr context,
            out int duplicate,
            out int dbStatus,
            StringBuilder epc,
            out int review,
            StringBuilder origDate,
            StringBuilder orgSequence,
            StringBuilder submitedDate,
            StringBuilder submitedSequence,
            StringBuilder duplicateUnmatchedAltField,
            StringBuilder operatorId,
            out int jobRejected,
            StringBuilder unmatchedAltField);

        /// <summary>
        /// Takes the seven matching values as field1 to field7 plus the alternative fields, and
        /// takes the request's enum, bool and uint values as int or uint, so a bool such as
        /// DoNotOverWrite has to be converted to a number by the caller.
        /// </summary>
        [DllImport(_eddDllName, EntryPoint = "SendItemImmediateDupTest", CallingConvention = CallingConvention.StdCall)]
        internal static extern int SendItemImmediateDupTest(IntPtr context, string field1, string field2, string field3, string field4, string field5, string field6, string field7, string date, string isn, string fieldalt1, string fieldalt2, string siteId, int insert, int ignore, int skipIsn, int review, int pocket, string bank, uint itemType, uint itemSource, uint workSource, uint doNotOverWrite, string institution);

        /// <summary>
        /// Runs the same item test, but the matching values come from a byte buffer described by
        /// field definitions, and the call has no itemType or workSource parameters.
        /// </summary>
        [DllImport(_eddDllName, EntryPoint = "SendItemImmediateProcBuffDupTest", CallingConvention = CallingConvention.StdCall)]
        internal static extern int SendItemImmediateProcBuffDupTest(IntPtr context, DuplicateDetectionProcBuffer dupDetProcBuffer, DuplicateDetectionFieldDefinition[] dupDetFieldDef, string date, string isn, string fieldAlt1, string fieldAlt2, string siteId, int insert, int ignore, int skipIsn, int review, int pocket, string bank, uint itemSource, uint doNotOverwrite, string institution);

        /// <summary>
        /// The error code travels as an IntPtr, so an int status has to be wrapped, for example new
        /// IntPtr(-4).
        /// </summary>
        [DllImport(_eddDllName, EntryPoint = "GetErrorText", CallingConvention = CallingConvention.StdCall)]
        internal static extern void GetErrorText(StringBuilder errorText, IntPtr errorCode);

        /// <summary>
        /// reportSize and jobRejected are raw pointers: the marshaler copies no values back through
        /// them, so the caller supplies native memory and reads it afterwards.
        /// </summary>
        [DllImport(_eddDllName, EntryPoint = "EndDupDetJob", CallingConvention = CallingConvention.StdCall)]
        internal static extern int EndDupDetJob(IntPtr context, int requestReport, StringBuilder report, IntPtr reportSize, int cleanUpServer, IntPtr jobRejected);

        [DllImport(_eddDllName, EntryPoint = "GetReport", CallingConvention = CallingConvention.StdCall)]
        internal static extern int GetReport(IntPtr context, StringBuilder report, IntPtr reportSize);

        [DllImport(_eddDllName, EntryPoint = "GetStats", CallingConvention = CallingConvention.StdCall)]
        internal static extern int GetStats(IntPtr context, long capacity, long itemCount, long chains);

        [DllImport(_eddDllName, EntryPoint = "DestroyReport", CallingConvention = CallingConvention.StdCall)]
        internal static extern int DestroyReport(StringBuilder report);
        #endregion
    }
}
