namespace SyvaLor.Types
{
    /// <summary>
    /// //!< @brief an IQA field configuration may (requires OrbocarIqaFieldCfgConfigFlags option enabled include any of:
    /// </summary>
    public enum IqaFieldCfgFlags
    {
        /// <summary>
        /// These flags take effect only when the field configuration flags option is enabled.
        /// </summary>
        FieldAllowPrintedSignatureSubstitute = 0x00000001,	//!< @brief allows IQA check be applied to printed signature	
        FieldBottomMicrRequested =  0x00000002	//!< @brief return bottom MICR as the Aux info under the UnitType::Line record. Not applicable for MICR frame.
    }
}
