namespace SyvaLor.Types
{
    /// <summary>
    /// An \ref s_aiqa_field  flags field may have one or more of the values (bitwise)
    /// </summary>
    public enum IqaFieldFlags
    {
        /// <summary>
        /// Same meanings as IqaDetectionStatus, with bits shifted down by one place.
        /// </summary>
        FieldNotInspected = 0x00000001,	//!< @brief not inspected at all
        FieldEngineInspected = 0x00000002,	//!< @brief inspection done by the Detection engine itself
        FieldEngineCleared = 0x00000004,	//!< @brief cleared by the Detection engine
        FieldEngineSuspect = 0x00000008,	//!< @brief suspect by the Detection engine
        FieldEngineUnknown = 0x00000010,	//!< @brief unknown by the Detection engine
        FieldInternalError = 0x00000020,	//!< @brief internal error
        FieldApexCleared = 0x00000040,	//!< @brief cleared by Apex
        FieldApexRejected = 0x00000080,	//!< @brief rejected by Apex
        FieldApexVerified = 0x00000100,	//!< @brief verified by Apex
        FieldMonitorCleared = 0x00000200,	//!< @brief cleared by Monitor
        FieldMonitorVerified = 0x00000400,	//!< @brief verified by Monitor
        FieldExpired = 0x00000800,	//!< @brief CAR date older than 6 months if Engine configured in that way
        FieldPadExist = 0x00001000,	//!< @brief Indicates if expected field has been found by SmartReco in the document
        // See also detection IQA_DOC_RES_CLEARED_BY_INTERNAL_LOGIC et-seq.
        //! Field is automatically cleared by field coordinates and amount entities known by SmartReco
        FieldClearedByMinAmount = 0x00002000
    }
}
