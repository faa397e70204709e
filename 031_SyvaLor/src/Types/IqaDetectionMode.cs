namespace SyvaLor.Types
{
    /// <summary>
    /// Mode of detection
    /// DYI leave it by default, or choose \a IqaDetectionStandardMode from 3 basic modes
    /// more sensitive detect modes can be useful.
    /// </summary>
    public enum IqaDetectionMode
    {
        /// <summary>
        /// The values 0 to 2 are ordered by increasing thoroughness; full mode may take much
        /// longer.
        /// </summary>
        IqaDetectionLightMode = 0x0, //!< @brief IQA structures single integration frames(in Video) to give preference to spotting atomic deffects in individual images
        IqaDetectionStandardMode = 0x1, //!< @brief IQA structures integration frames(in Video) into preferred quality image
        IqaDetectionFullMode = 0x2  //!< @brief Becomes useful when there are deffects that can perceived under special lightning condition only (for example: tinted document images), so that each such frame may provide more information, IQA will also structure integration frames(in Video) considering difference between single images in video, which may be extremely long.
        , MULTIPLE_SHADES = IqaDetectionFullMode
    }
}
