namespace SyvaLor.Types
{
    /// <summary>
    /// 一个\ref s_aiqa_field  flags 域可能包含的信息(可用作按位\标记)
    /// </summary>
    public enum IqaDocCnfgFlags
    {

        /// <summary>
        /// 标记符号"强加链". 如果在val_mask中可用 
        /// </summary>
        IqaDocCfgForceKeyNotInspected = 0x00000001,   //!< @brief Forces a key in every field when the status is IqaDetectionStatus::EngineNotInspected. Selectability controlled via val\_mask
        /// <summary>
        /// The four ForceKey bits, 0x1 to 0x8, each force keying for one engine status. Whether
        /// each can be chosen is controlled through val_mask.
        /// </summary>
        IqaDocCfgForceKeyEngUnknown = 0x00000002,   //!< @brief Forces a key in every field when the status is IqaDetectionStatus::EngineUnknown. Selectability controlled via val\_mask
        IqaDocCfgForceKeyEngClear = 0x00000004,   //!< @brief Forces a key in every field when image quality is cleared before OCR recognition. Selectability controlled via val\_mask
        IqaDocCfgForceKeyInternalError = 0x00000008,   //!< @brief Forces a key in fields with internal errors. Selectability controlled via val\_mask

        /// <summary>
        /// Front and back occupy separate bits; a configuration is expected to mark one image side.
        /// </summary>
        IqaDocCfgFrontImage = 0x00000010,   //!< @brief Indicate that the image is the front image of the document
        IqaDocCfgBackImage = 0x00000020,   //!< @brief Indicate that the image is the back image of the document
        IqaDocCfgFstcSupport = 0x00000040,   //!< @brief Support Fstc, if it is not set, Fstc support is turned off
        /// <summary>
        /// The bits from 0x80 upward are feature switches and are independent of the ForceKey
        /// group.
        /// </summary>
        IqaDocCfgClearedByCrossFieldLogic = 0x00000080,   //!< @brief CLEARED_BY_CROSS_FIELD_LOGIC - included in featurer 1.33.17
        IqaDocCfgClearedByInternalLogic = 0x00000100,   //!< @brief CLEARED_BY_INTERNAL_LOGIC - included in featurer 1.33.17
        IqaDocCfgClearedByCrossFieldLogic2 = 0x00000200,   //!< @brief CLEARED_BY_CROSS_FIELD_LOGIC_2 - included in featurer 1.33.17
        /// <summary>
        /// 向后兼容是已弃置的 2.24.10
        /// </summary>
        IqaDocCfgBackwardCompatibility62 = 0x00000400,   //!< @brief BACKWARD_COMPATIBILITY_6_2 - included in featurer 1.33.17
        IqaDocCfgFedSupport = 0x00000800,   //!< @brief ACCEPT_FED_REFERENCE - included in featurer 1.33.17
        /// <summary>
        /// 0x1000 is the highest bit defined; flags sent to the server are combined with bitwise
        /// OR.
        /// </summary>
        IqaDocCfgIqaOnNonChecks = 0x00001000   //!< @brief NON_CHECK_DOC_IQA - included in featurer 1.33.20. 
    }
}
