/*
 * Declares the P/Invoke bindings into the native orbocapi.dll, one static extern per export named
 * by EntryPoint. OrbocarOpen yields a session handle through its out IntPtr, most other functions
 * take that handle as their first argument, and OrbocarClose takes it last. A few functions take
 * no handle and work only on their arguments. Each function except OrbocarPerror returns an int
 * code, which OrbocarPerror can render as text; output flows through out and ref parameters, [Out]
 * StringBuilder buffers or caller-allocated unmanaged pointers.
 */
using System;
using SyvaLor.Results;
using SyvaLor.Types;
using System.Runtime.InteropServices;
using System.Text;

namespace SyvaLor
{
    /// <summary>
    /// Internal, so only this assembly calls the native functions directly; strings use the default
    /// DllImport character set, which marshals them as ANSI.
    /// </summary>
    internal static class Orbocapi
    {
        /// <summary>
        /// pCfd receives the session handle that the other pCfd and fd parameters expect; keep it
        /// and pass it to OrbocarClose when finished.
        /// </summary>
        [DllImport("orbocapi.dll", EntryPoint = "orbocar_open")]
        public static extern int OrbocarOpen(out IntPtr pCfd, string pServer, string pPort, string pUser, string pPass, string pVersion);

        [DllImport("orbocapi.dll", EntryPoint = "orbocar_set_run_mode")]
        public static extern int OrbocarSetRunMode(IntPtr pCfd, int pMode);

        [DllImport("orbocapi.dll", EntryPoint = "orbocar_set_session_global_params")]
        public static extern int orbocar_set_session_global_params(IntPtr pCfd, string pXml);

        /// <summary>
        /// pTreshBufSize should equal the length of pTreshBuf, since the array reaches native code
        /// as a bare pointer without its length; DocSign and AppType pass as their integer values.
        /// </summary>
        [DllImport("orbocapi.dll", EntryPoint = "orbocar_adv_send_with_micr")]
        public static extern int orbocar_adv_send_with_micr(IntPtr pCfd, string pDocname, byte[] pImg, int pLen, string pMicr, string pScanname, string pRef, DocSign pSign, string sorter, string bank, AppType pApptype, int[] pTreshBuf, int pTreshBufSize, string pBatchid, string pTransid);

        [DllImport("orbocapi.dll", EntryPoint = "orbocar_ppay_send")]
        public static extern int OrbocarPPaySend(IntPtr pCfd, s_ppay_params pSPpayParams);

        [DllImport("orbocapi.dll", EntryPoint = "orbocar_get_apex_configuration")]
        public static extern int orbocar_get_apex_configuration(IntPtr pCfd, s_ApexCfg apexCfg);

        [DllImport("orbocapi.dll", EntryPoint = "orbocar_set_apex_configuration")]
        public static extern int orbocar_set_apex_configuration(IntPtr pCfd, s_ApexCfg apexCfg);

        /// <summary>
        /// Every buffer here is a raw pointer: the caller allocates unmanaged memory of
        /// xmlResBufSize and docNameSize, and frees it afterwards, since nothing marshals or copies
        /// it.
        /// </summary>
        [DllImport("orbocapi.dll", EntryPoint = "orbocar_xml_multi_recv")]
        public static extern int OrbocarXmlMultiRecv(IntPtr pCfd, int mode, IntPtr psXmlRes, int xmlResBufSize, IntPtr docName, int docNameSize, IntPtr functionName);

        [DllImport("orbocapi.dll", EntryPoint = "orbocar_close")]
        public static extern int OrbocarClose(IntPtr pCfd);

        [DllImport("orbocapi.dll", EntryPoint = "orbocar_get_watermark")]
        public static extern int OrbocaGetWatermark(IntPtr pCfd, out int pnWaterMark);

        [DllImport("orbocapi.dll", EntryPoint = "orbocar_get_dpm")]
        public static extern int OrbocarGetDpm(IntPtr pCfd, out int pnDpm, out int pnHighWm, out int pnLowWm);

        [DllImport("orbocapi.dll", EntryPoint = "orbocar_icr_send")]
        public static extern int orbocar_icr_send(IntPtr pCfd, s_recodoc recodoc);

        [DllImport("orbocapi.dll", EntryPoint = "orbocar_set_recodoc")]
        public static extern int OrbocarSetRecodoc(IntPtr pCfd, s_recodoc recodoc, int mode);

        [DllImport("orbocapi.dll", EntryPoint = "orbocar_configure")]
        public static extern int orbocar_configure(IntPtr pCfd, s_recodoc recodoc);

        /// <summary>
        /// The C# name differs from the export: EntryPoint binds it to orbocar_get_info2, so only
        /// the EntryPoint string must match the library.
        /// </summary>
        [DllImport("orbocapi.dll", EntryPoint = "orbocar_get_info2")]
        public static extern int OrbocarGetInfo(IntPtr pCfd, [Out] s_engine_info pEngInfo, [Out] s_license_info pLicenseInfo);

        /// <summary>
        /// Needs no handle; the native side writes the error text into s, so pass the builder's
        /// capacity as size.
        /// </summary>
        [DllImport("orbocapi.dll", EntryPoint = "orbocar_perror")]
        public static extern void OrbocarPerror(int errcode, [Out] StringBuilder s, int size);

        [DllImport("orbocapi.dll", EntryPoint = "orbocar_aiqa_send_with_micr")]
        public static extern int orbocar_aiqa_send_with_micr(IntPtr fd, string docname, byte[] pImg, int imglen, string micr, string scanName, string _ref, int sign, string sorter, string bank, AppType appType, int[] threshBuf, int threshBufsize, string batchId, string transId, inner_s_aiqadoc_cnfg aiqadoc);

        /// <summary>
        /// [In, Out] asks the marshaller to copy native changes to aiqadoc back, which lets this
        /// call adjust an existing configuration in place.
        /// </summary>
        [DllImport("orbocapi.dll", EntryPoint = "orbocar_set_aiqadoc_by_parameters")]
        public static extern int orbocar_set_aiqadoc_by_parameters(IntPtr fd, [In, Out] inner_s_aiqadoc_cnfg aiqadoc, s_aiqa_filter filter, IqaMode iqaMode, IqaDetectionMode detectMode, IqaPerformanceMode perfMode, IqaField iqaFieldsMask, IqaField iqaRecoDisabledMask, uint flags);

        /// <summary>
        /// Takes no handle; advres is passed by reference in the s_advres_api layout, and payer is
        /// marked for copy-back.
        /// </summary>
        [DllImport("orbocapi.dll", EntryPoint = "orbocar_adv_to_payer")]
        public static extern int orbocar_adv_to_payer(ref s_advres_api advres, [In, Out] s_p_payer payer);

        [DllImport("orbocapi.dll", EntryPoint = "orbocar_get_aiqa_configuration")]
        public static extern int orbocar_get_aiqa_configuration(IntPtr fd, [In, Out] inner_s_aiqadoc_cnfg aiqadoc);

        [DllImport("orbocapi.dll", EntryPoint = "orbocar_set_aiqa_configuration")]
        public static extern int orbocar_set_aiqa_configuration(IntPtr fd, [In, Out] inner_s_aiqadoc_cnfg aiqadoc, int mode);

        /// <summary>
        /// maxKeyers should not exceed the length of pNameBuf, because it is the only bound the
        /// native side gets for the array.
        /// </summary>
        [DllImport("orbocapi.dll", EntryPoint = "orbocar_get_keyer_names")]
        public static extern int OrbocarGetKeyerNames(IntPtr pCfd, s_advres pAdv, s_aiqa_field_res pAiqaresdoc, [In, Out] string[] pNameBuf, int maxKeyers, out int numKeyers);

        [DllImport("orbocapi.dll", EntryPoint = "orbocar_set_dictionary")]
        public static extern int OrbocarSetDictionary(IntPtr pCfd, string pDictionary, UInt64 dictionarySize, int dictionaryType, Int64 flags);

        [DllImport("orbocapi.dll", EntryPoint = "orbocar_payee_match_send")]
        public static extern int orbocarPayeeMatchSend(IntPtr pCfd, string pDocname, byte[] pImg, UInt64 imglen, string pScanName, string pDictionary, UInt64 dictionarySize, int dictionaryType, Int64 flags);

        /// <summary>
        /// This function, orbocar_updateref_DB and orbocar_icr_amount take no session handle; each
        /// [Out] StringBuilder must be presized, with its capacity passed as the matching size.
        /// </summary>
        [DllImport("orbocapi.dll", EntryPoint = "orbocar_verify_amount")]
        public static extern int orbocar_verify_amount(string regexp, string refBuffer, [Out] StringBuilder matchBuf, int matchBufize, int units, out int numMatches);

        /// <summary>
        /// The export orbocar_update_refDB is reached through a differently spelled C# name.
        /// </summary>
        [DllImport("orbocapi.dll", EntryPoint = "orbocar_update_refDB")]
        public static extern int orbocar_updateref_DB(string sFilename);

        [DllImport("orbocapi.dll", EntryPoint = "orbocar_icr_amount")]
        public static extern int orbocar_icr_amount(string sRegexp, [Out] StringBuilder amountBuf, int amountBufize, int units, out int numAmounts);

        [DllImport("orbocapi.dll", EntryPoint = "orbocar_get_paper_by_micr")]
        public static extern int orbocar_get_paper_by_micr(IntPtr pCfd, string micr, [Out] StringBuilder paperBuf, int paperBufsize);

        /// <summary>
        /// advres is an unmanaged block of numAdvres records rather than a managed array; micrmap
        /// goes by reference, its fixed-length string fields giving it a fixed native layout.
        /// </summary>
        [DllImport("orbocapi.dll", EntryPoint = "orbocar_adv_micr")]
        public static extern int orbocar_adv_micr(IntPtr advres, int numAdvres, out int micrcode, string magnetic, UInt32 micrmode, [In, Out] ref s_micrmap micrmap);
    }
}
