namespace SyvaLor.Types
{
    /// <summary>
    /// Mode of reco
    /// </summary>
    public enum IqaMode
    {
        /// <summary>
        /// 0 turns checking off; values passed to SetAiqadocByParameters must be one of these
        /// three.
        /// </summary>
        IqaModeOff = 0,     //!< @brief IQA is turned off.
        IqaModeSuspect = 1,    //!< @brief IQA considers all documents as suspect
        IqaModeFull = 2,    //!< @brief IQA is turned on, full check
        ONE_SIDE_CRITICAL = 3
    }
}
