namespace SyvaLor.Types
{
    /// <summary>
    /// Mode of Performance
    /// DIY set \a IqaPerformanceCostEffectiveMode_Mode by default, or choose 
    /// one of two other, if needed.
    /// </summary>
    public enum IqaPerformanceMode
    {
        /// <summary>
        /// 0 is the default; the modes trade speed against accuracy.
        /// </summary>
        IqaPerformanceCostEffectiveMode = 0, //!< @brief optimal performance for most of applications 
        IqaPerformanceFastMode = 1,    //!< @brief when consumer has super stable system and cameras configuration (no need to check image orientation, positions, etc.)
        IqaPerformanceAccurateMode = 2,    //!< @brief in case of special purposes when standard quality settings don't meet detection requirements
        FASTEST = IqaPerformanceFastMode
    }
}
