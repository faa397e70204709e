namespace SyvaLor.Types
{
    /// <summary>
    /// Mode of reco
    /// </summary>
    public enum InClearingMode
    {
        /// <summary>
        /// The values 0 to 2 follow the same off, suspect and full pattern as IqaMode.
        /// </summary>
        InclearingModeOff = 0,     //!< @brief InClearing is turned off.
        InclearingModeSuspect = 1,    //!< @brief InClearing considers all documents as no cleared items
        InclearingModeFull = 2
    }
}
