namespace SyvaLor.Types
{
    /// <summary>
    ///检测状态
    /// </summary>
    public enum IqaDetectionStatus
    {
        /// <summary>
        /// Single-bit values; a status can combine engine, Apex and monitor results.
        /// </summary>
        EngineNotInspected = 0x1,  //!< @brief not inspected at all
        EngineInspected = 0x2, //!< @brief inspection done by the Detection engine itself
        EngineCleared = 0x4,//!< @brief cleared by the Detection engine
        EngineSuspect = 0x8,//!< @brief suspect by the Detection engine
        EngineUnknown = 0x10,//!< @brief unknown by the Detection engine
        EngineInternalError = 0x20,//!< @brief internal error 
        ApexCleared = 0x40,//!< @brief cleared by Apex
        ApexRejected = 0x80,//!< @brief rejected by Apex
        ApexVerified = 0x100,//!< @brief verified by Apex
        MonitorCleared = 0x200,//!< @brief cleared by Monitor
        MonitorVerified = 0x400, //!<@brief verified by Monitor
        /// <summary>
        /// 0x800 is the highest bit used here; any new value needs an unused bit.
        /// </summary>
        ClearedByMinAmount = 0x800,//!< @brief cleared because the amount is below or equal to the threshold specified in the system configuration
    }
}
