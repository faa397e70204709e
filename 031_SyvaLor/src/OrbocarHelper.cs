/*
 * Builds the interop records handed to the recognition engine: a recodoc whose windows are written
 * into unmanaged memory, a default single window, and the positive-pay parameters. Both recodoc
 * builders allocate the window block with AllocHGlobal and keep the pointer in recodoc.win.
 * FreeRecodoc releases that block and must be called once for each recodoc built, after the engine
 * is done with it. Image bytes travel as a string decoded with Encoding.Default, and the length
 * field takes the caller's imgLen rather than the buffer's length.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using SyvaLor.Results;
using SyvaLor.Const;

namespace SyvaLor
{
    /// <summary>
    /// Builds and frees the native recodoc and the positive-pay parameters (moved from DalriDor.Orbocar).
    /// </summary>
    public static class OrbocarHelper
    {
        #region Allocation and Population

        /// <summary>
        /// Only the window block is freed. After this call win still holds the old address, so the
        /// recodoc must not be passed to the engine again.
        /// </summary>
        internal static void FreeRecodoc(s_recodoc recodoc)
        {
            Marshal.FreeHGlobal(recodoc.win);
        }

        /// <summary>
        /// Builds a recodoc with one default window and fixed dpi, type, alignment, orientation and
        /// format codes; nrows and ncols stay zero.
        /// </summary>
        internal static s_recodoc GetRecodoc(string imgName, byte[] imgBuf, Int32 imgLen)
        {
            s_recodoc recodoc = new s_recodoc();
            recodoc.imglen = (UInt32)imgLen;
            recodoc.docname = imgName;
            recodoc.dpi = 200;
            recodoc.nrows = 0;
            recodoc.ncols = 0;
            recodoc.doctype = 3;
            recodoc.docalign = 9;
            recodoc.imgorient = 1;
            recodoc.imgformat = 2;
            recodoc.flags = 0;
            recodoc.num_wins = 1;
            s_recowin dummyWin = GetRecoWin();
            recodoc.win = Marshal.AllocHGlobal(Marshal.SizeOf(dummyWin));
            // fDeleteOld is false because the block is freshly allocated and holds nothing to
            // release.
            Marshal.StructureToPtr(dummyWin, recodoc.win, false);
            recodoc.img = Encoding.Default.GetString(imgBuf);

            recodoc.fmask = "";
            return recodoc;
        }

        /// <summary>
        /// wins must hold at least num_wins entries, or the copy loop throws
        /// IndexOutOfRangeException. The caller's flags go into recodoc.flags.
        /// </summary>
        internal static s_recodoc GetRecodoc_with_Wins(string imgName, byte[] imgBuf, Int32 imgLen, UInt16 num_wins, s_recowin[] wins, UInt16 recodoc_flags)
        {
            s_recodoc recodoc = new s_recodoc();
            recodoc.imglen = (UInt32)imgLen;
            recodoc.docname = imgName;
            recodoc.dpi = 200;
            recodoc.nrows = 0;
            recodoc.ncols = 0;
            recodoc.doctype = 3;
            recodoc.docalign = 9;
            recodoc.imgorient = 1;
            recodoc.imgformat = 2;
            recodoc.flags = recodoc_flags;
            recodoc.num_wins = num_wins;

            s_recowin lwin = new s_recowin();
            s_recowin[] lwins = new s_recowin[num_wins];

            for(int i = 0; i  < num_wins; i++)
            {
                lwins[i] = wins[i];
            }

             // The windows sit back to back in a single block. With 48-byte windows, three windows
             // take 144 bytes, and window 2 starts at offset 96.
             recodoc.win = Marshal.AllocHGlobal((int)num_wins * Marshal.SizeOf(lwin));
            for (int i = 0; i < num_wins; i++)
            {
                // Each window is written at its own offset, i times the window size, inside the
                // block.
                Marshal.StructureToPtr(lwins[i], IntPtr.Add(recodoc.win, i * Marshal.SizeOf(lwin)), false);
            }
            recodoc.img = Encoding.Default.GetString(imgBuf);

            recodoc.fmask = "";
            return recodoc;
        }

        /// <summary>
        /// The default window used by GetRecodoc: one scan line with fixed origin, orientation and
        /// type codes.
        /// </summary>
        internal static s_recowin GetRecoWin()
        {
            return new s_recowin
            {
                origin = 3,
                start_pixel = 0,
                num_pixels = 0,
                start_scan = 0,
                num_scans = 1,
                orient = 1,
                reference = "",
                wintype = 13,
                winflags = 0
            };
        }

        #endregion Allocation and Population

        /// <summary>
        /// Fills the positive-pay parameters with an empty batch id, doctype and flags 0, and
        /// threshold 100. The image string is decoded the same way as in the recodoc builders.
        /// </summary>
        public static s_ppay_params SetPPayParams(string imgName, byte[] imgBuf, Int32 imgLen, string issuedName, string scanner )
        {

            s_ppay_params ppay_params = new s_ppay_params();
            ppay_params.batch_id = "";
            ppay_params.docname = imgName;
            ppay_params.doctype = 0;

            ppay_params.flags = 0;
            ppay_params.img = Encoding.Default.GetString(imgBuf);
            ppay_params.imglen = (UInt32)imgLen;
            ppay_params.issued_name = issuedName;
            ppay_params.scan_name = scanner;
            ppay_params.thresh = 100;

            return ppay_params;
        }
    }
}
