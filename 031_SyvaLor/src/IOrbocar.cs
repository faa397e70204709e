using System;
using SyvaLor.Results;
using SyvaLor.Types;

namespace SyvaLor
{
    /// <summary>
    /// Managed contract over the native cheque-recognition server; most members return 0 on success
    /// and a negative error code on failure, as the documented members state.
    /// </summary>
    public interface IOrbocar
    {
        int GetAiqadocConfiguration(s_aiqadoc_cnfg aiqadoc);
        /// <summary>
        /// Receives one advanced result into buf; pack and mode are passed through as plain
        /// integers and are not checked here.
        /// </summary>
        int AdvRecv(out s_advres buf, int pack, int mode);
        int IcrSend(string imgName, byte[] imgBuf, int imgLen, int mode);
        /// <summary>
        /// micrmap is passed by reference so the parsed MICR fields come back in the same structure
        /// the caller supplied.
        /// </summary>
        int AdvMicr(s_advres[] advres, out int micrcode, string magnetic, uint micrmode, ref s_micrmap micrmap);
        /// <summary>
        /// numFields reports how many entries of buf and nameBuf hold results.
        /// </summary>
        int AdvMultiRecv(out s_advres[] buf, out string[] nameBuf, out int numFields, int pack, int mode);
        /// <summary>
        /// treshBufSize should match the number of entries in treshBuf, which can be indexed by
        /// ThreshType.
        /// </summary>
        int AdvSendWithMicr(string docName, byte[] img, int len, string micr, string scanName, string reference, DocSign sign, string sorter, string bank, Types.AppType appType, int[] treshBuf, int treshBufSize, string batchId, string transId);
        int AdvToPayer(s_advres advres, out s_p_payer precord);

        /// <summary>
        /// Like AdvMultiRecv, but also fills image-quality results into aiqaresDoc.
        /// </summary>
        int AiqaAdvMultiRecv(out s_advres[] buf, out string[] nameBuf, out int numFields, int pack, s_aiqares_doc aiqaresDoc, int mode);
        int AiqaMultiRecv(s_aiqares_doc aiqaresDoc, int mode);
        int AiqaSendWithMicr(string docName, byte[] pImg, int imglen, string micr, string scanName, string reference, int sign, string sorter, string bank, AppType appType, int[] treshBuf, int treshBufSize, string batchId, string transId, s_aiqadoc_cnfg aiqadoc);
        int Configure(s_recodoc recodoc);
        int GetApexConfiguration(s_ApexCfg apexCfg);
        int GetDpm(out int dpm, out int highWm, out int lowWm);
        int GetInfo(s_engine_info engInfo, s_license_info licenseInfo);
        /// <summary>
        /// paperBufsize bounds what may be written into paperBuf, so it should not exceed the
        /// buffer the caller expects back.
        /// </summary>
        int GetPaperByMicr(string micr, ref string paperBuf, int paperBufsize);
        int GetWatermark(out int waterMark);

        /// <summary>
        /// amountBufize bounds amountBuf; numAmounts reports how many amounts were found.
        /// </summary>
        int IcrAmount(string sRegexp, ref string amountBuf, int amountBufize, int units, out int numAmounts);
        /// <summary>
        /// numWin should equal the number of entries in wins.
        /// </summary>
        int IcrSendWithWindows(string imgName, byte[] imgBuf, int imgLen, int mode, UInt16 numWin, s_recowin[] wins, UInt16 recodocFlags);
        int PpayRecv(out s_ppay_result ppayResult, int mode);
        int PpaySend(s_ppay_params ppayParams);

        /** 
        * @brief Set Apex configuration (mode etc.)
        * 
        * Attributes:
        * - see @ref s_ApexCfg
        *
        * Important notice!
        * This API function requires privilege of changing system-wide(server-wide) runtime variables
        * It means that connection must be established with ADMIN or SUPERADMIN credentials.
        * Connection with USER credentials will return error.
        *
        * Please refer to @ref apex for detailed information about Apex.
        *
        * @return < 0 - error, see @ref error; OK - 0
        *
        * Example:
        * @snippet ApexExample.cs same_api_same_interface
        */
        int SetApexConfiguration(s_ApexCfg apexCfg);

        /// <summary>
        /// The session parameters are passed as an XML string.
        /// </summary>
        int SetSessionGlobalParams(string xml);

        int UpdateRefDb(string sFilename);
        /// <summary>
        /// numMatches is passed by reference and receives the count of matches written into
        /// matchBuf.
        /// </summary>
        int VerifyAmount(string sRegexp, string refBuffer, ref string matchBuf, int matchBufize, int units, ref int numMatches);

        /**
         * \brief Check an image against the dictionary of payees and payers.
         *
         * Attributes:
         * - \c docname - NULL or document name, max 32 chars;
         * - \c img - the input image data, JPEG (for color) or TIFF (for black-white);
         * - \c imglen - byte length of the image in the \c img buffer;
         * - \c scanName - must be NULL;
         * - \c dictionary - must be NULL;
         * - \c dictionarySize - must be 0;
         * - \c dictionaryType - an index within the available payee or payer dictionaries, must be 0;
         * - \c flags - see #OrbocarPayeeMatchFlags.
         *
         * \return \< 0 - error, see @ref error; OK - 0
         * The error may happen in reading of the images, in interpreting the respond from the server, etc.
         *
         * The fields of the result structure are populated just like the \c payee field of #s_advres by a
         * call to adv_recv because this function uses the internals of it to return the final result, with some
         * differences.
         *
         * First, it has the combined reason codes of the payee and payer
         * matching routines. Second, it reason codes for the payee are appended to the payee \c scanName, and ones for
         * the payer are appended to the \c keyed_data field. The format of data added to keyed_data looks a little
         * awkward, e.g.:
         * @code "payer01" : "MM" : { "-" : { "CODE" : 17, "CONF" : 0} }, @endcode
         * as it matches that of general keyed data produced by the
         * digitization server.
         *
         * Examples @snippet PayeeMatchingExample.cs 5
         */
        int OrbocarPayeeMatchSend(string docname, byte[] img, UInt64 imglen, string scanName, string dictionary, UInt64 dictionarySize, int dictionaryType, Int64 flags);
        /// <summary>
        /// Uses the same dictionary, size and type arguments as OrbocarPayeeMatchSend.
        /// </summary>
        int OrbocarSetDictionary(string pDictionary, UInt64 dictionarySize, int dictionaryType, Int64 flags);

        /** 
         *@brief Modifies existing configuration to accommodate AIQA processing
         *
         * This functions has convenience parameters \a thresholds, \a iqaMode, \a detectMode, 
         * \a performanceMode, \a iquaFieldsMask, \a iquaRecoDisabledMask and \a flags
         * that override corresponding fields inside the struct s_aiqadoc_cnfg.
         *
         * @param aiqadoc [i, o] - see \ref s_aiqadoc_cnfg
         * @param thresholds [i] - see \ref s_aiqa_filter
         * @param detectMode [i] - sets value of iqa_detection_mode in \ref s_aiqadoc_cnfg, see \ref iqa_detection_mode
         * @param performanceMode [i] - sets value of iqa_performance_mode in \ref s_aiqadoc_cnfg, see \ref iqa_performance_mode
         * @param iquaFieldsMask [i] - sets value of iqa_fields_mask in \ref s_aiqadoc_cnfg, see \ref IQA_FIELDS_MASK
         * @param iquaRecoDisabledMask [i] - sets value of iqa_reco_disabled_mask in \ref s_aiqadoc_cnfg, see \ref IQA_FIELDS_MASK
         * @param flags [i] - must be equal zero     
         * 
         * @return < 0 - error, see @ref error, OK - 0
         */
        int SetAiqadocByParameters(s_aiqadoc_cnfg aiqadoc, s_aiqa_filter thresholds, IqaMode iqaMode, IqaDetectionMode detectMode, IqaPerformanceMode performanceMode, IqaField iquaFieldsMask, IqaField iquaRecoDisabledMask, uint flags);

        /**
        * @brief Set or change AIQA configuration (mode, filters etc.)
        * 
        * @param aiqadoc - see \ref s_aiqadoc_cnfg
        * @param  mode - see \ref orbocar_runmode, .ie must OrbocarRunmodeAiqa in this context
        * 
        * @return < 0 - error, see @ref error, OK - 0
        * For convenience, developers can use SetAiqadocByParameters instead
        * of SetAiqadocConfiguration.
        **/
        int SetAiqadocConfiguration(s_aiqadoc_cnfg aiqadoc, int mode);

        /** 
        * @brief Set/reset Orbocar run mode.
        * 
        * @param mode - mode of operation, see @ref OrbocarRunMode
        * 
        * @return < 0 - error, OK - 0
        *
        * Example @snippet BasicExample.vb Setting run mode
        */
        int SetRunMode(RunMode mode);

        /// <summary>
        /// Registers the receiver that is handed XML results as they arrive.
        /// </summary>
        void SetXmlResultIntercept(IXmlResultIntercept xmlSave);
    }
}
