/*
 * Packs callback delegates into a byte-aligned sequential struct that marshals to native code as a
 * count followed by function pointers.
 */
using System.Runtime.InteropServices;
using Syrinex.Imaging;

namespace Syrinex.Capture
{
    ////////////////////////////////////////////////////////////
    // <コールバック登録用構造体>
    // このアプリケーションで使用するコールバックを登録して下
    // さい。
    ////////////////////////////////////////////////////////////
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    [ComVisible(false)]
    public struct CallbackTable
    {
        /// <summary>
        /// With Pack = 1 the pointers start right at offset 4, with no padding.
        /// </summary>
        public uint size;
        /// <summary>
        /// A null delegate marshals as a null function pointer.
        /// </summary>
        [MarshalAs(UnmanagedType.FunctionPtr)] public ItemCaptureEvent OnNewItem;
        [MarshalAs(UnmanagedType.FunctionPtr)] public DuplicateCheckEvent OnDuplicateCheck;
        [MarshalAs(UnmanagedType.FunctionPtr)] public ExceptionCaptureEvent OnException;
        [MarshalAs(UnmanagedType.FunctionPtr)] public DeviceTraceEvent OnDeviceTrace;
        [MarshalAs(UnmanagedType.FunctionPtr)] public GetLastDupGuidEvent OnGetLastDupGuid;

        /// <summary>
        /// The argument is unused; size becomes 5, the count of callback fields, and every callback
        /// starts null.
        /// </summary>
        public CallbackTable(bool initSize)
        {
            this.size = 5u;
            this.OnNewItem = null;
            this.OnDuplicateCheck = null;
            this.OnException = null;
            this.OnDeviceTrace = null;
            this.OnGetLastDupGuid = null;
        }
    }
}
