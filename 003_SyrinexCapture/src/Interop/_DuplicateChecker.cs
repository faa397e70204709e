/*
 * Declares a late-bound COM contract for a duplicate-item checker. Callers set history size and
 * path, call Initialize, then pair Search and Insert calls keyed on a MICR string; the shown code
 * does not enforce this order.
 */
using System;
using System.Runtime.InteropServices;

namespace Syrinex.Capture.Interop
{
    /// <summary>
    /// With InterfaceIsIDispatch, calls are dispatched by DispId, so the numbers must match the COM
    /// server's, and the two Insert overloads need distinct ids (5 and 9).
    /// </summary>
    [Guid("0DEA1A4C-3879-4b8d-B5B3-73A31591DAEE")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _DuplicateChecker
    {
        [DispId(1)]
        bool Initialize();

        [DispId(2)]
        void SetHistorySize( double historySize );

        [DispId(3)]
        void SetHistoryPath( string path );

        [DispId(4)]
        bool Search( string MICR );

        /// <summary>
        /// 2 Parameter Method
        /// </summary>
        [DispId(5)]
        bool Insert( string MICR, string GUID );

        [DispId(6)]
        void FlushIndexes();

        [DispId(7)]
        void Serialize();

        [DispId(8)]
        void EnableTrace();

        /// <summary>
        /// 3 Parameter Method
        /// </summary>
        [DispId(9)]
        bool Insert(string MICR, string GUID, string DataDirectory);
    }
}
