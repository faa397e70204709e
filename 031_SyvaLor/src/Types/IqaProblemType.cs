namespace SyvaLor.Types
{
    ///  <summary>
    ///  Image Quality Detection problem classification
    ///  </summary>
    public enum IqaProblemType
    {
        /// <summary>
        /// 0 means the image is usable; any non-zero value names a single problem class.
        /// </summary>
        IqaUsabilityGood = 0,
        IqaReadabilityProblem = 1,          //!< @brief If there are field-wise problems with image - clarity, skewing, darkened, etc..
        IqaEmptinessProblem = 2,          //!< @brief no field is found on image
        IqaValidityProblem = 3,          //!< @brief Overal Integrity Error, Photocopy, Excessive Black, etc..
        IqaRelevancyProblem = 4           //!< @brief Wrong, irrelevant, unexpected or other documents uncontrolled and double-images
    }
}
