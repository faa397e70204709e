namespace SyvaLor.Types
{
    /// <summary>
    /// Per-document result bits returned by the server, tested with a bitwise AND.
    /// </summary>
    public enum IqaDocResultFlags
    {
        IqaDocResCarFirst = 0x00000001,  //!< @brief CAR extracted first
        IqaDocResCarReco = 0x00000002,  //!< @brief CAR extracted by reco
        /// <summary>
        /// The bits 0x4 to 0x80 mirror the engine states in IqaFieldFlags, but at different
        /// positions; do not cast between the two enums.
        /// </summary>
        IqaDocResNotInspected = 0x00000004,	//!< @brief not inspected at all by the Detection engine
        IqaDocResEngInspected = 0x00000008,	//!< @brief inspection done by the Detection engine itself
        IqaDocResEngClear = 0x00000010,	//!< @brief cleared by the Detection engine
        IqaDocResEngSuspect = 0x00000020,	//!< @brief suspect by the Detection engine
        IqaDocResEngUnknown = 0x00000040,	//!< @brief unknown by the Detection engine
        IqaDocResInternalError = 0x00000080,	//!< @brief internal error (usually, due to inability to synchronize given images)
        IqaDocResOfflineApexSent = 0x00000100,	//!< @brief APEX ANNOUNCEMENT SENT TO OFFLINE APEX
        IqaDocResOfflineApexFailedToSend = 0x00000200,	//!< @brief COULD NOT SEND APEX ANNOUNCEMENT to offline
        /// <summary>
        /// The Apex outcome bits, 0x400 to 0x1000, report cleared, rejected or verified.
        /// </summary>
        IqaDocResApexCleared = 0x00000400,	//!< @brief cleared by Apex
        IqaDocResApexRejected = 0x00000800,	//!< @brief rejected by Apex
        IqaDocResApexVerified = 0x00001000,	//!< @brief verified by Apex
        IqaDocResSecondPageFailure = 0x00002000,	//!< @brief failed to read 2nd page of a multi-page document
        IqaDocResBadImage = 0x00004000,	//!< @brief instrument image is blurred or damaged
        IqaDocResExpired = 0x00008000,	//!< @brief item deemed to be older than 6 months
        IqaDocResClearedByInternalLogic = 0x00010000,	//!< @brief CLEARED_BY_INTERNAL_LOGIC (FMC)
        IqaDocResClearedByCrossFieldLogic = 0x00020000,	//!< @brief CLEARED_BY_CROSS_FIELD_LOGIC (FMC)
        /// <summary>
        /// 0x40000 is the highest bit in use.
        /// </summary>
        IqaDocResClearedByMinAmount = 0x00040000	//!< @brief CLEARED because of amount below or equal above the threshold specified in system ocnfiguration
    }
}
