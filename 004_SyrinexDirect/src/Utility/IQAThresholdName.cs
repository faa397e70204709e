/*
 * Names for image-quality threshold settings: 23 members valued 0 to 22 by declaration order,
 * excluded from COM.
 */
using System.Runtime.InteropServices;

namespace Syrinex.Direct.Utility
{
    [ComVisible(false)]
    public enum IqaThresholdName
    {
        /// <summary>
        /// No value is explicit, so inserting or reordering a member renumbers every member after
        /// it and changes any stored numeric value.
        /// </summary>
        FrontHighDensity,
        FrontLowDensity,
        BackHighDensity,
        BackLowDensity,
        MaxHeight,
        MaxWidth,
        MinHeight,
        MinWidth,
        MaxFrontCompressedRatio,
        MinFrontCompressedRatio,
        MaxBackCompressedRatio,
        MinBackCompressedRatio,
        DreamMaxCharacters,
        DreamMinCharacters,
        DreamMinMatchPercentage,
        DreamPercentGoodCharacters,
        MaxSkew,
        MaxFrontBackWidthDifference,
        MaxFrontBackHeightDifference,
        UpperLeftCornerThreshold,
        UpperRightCornerThreshold,
        LowerLeftCornerThreshold,
        LowerRightCornerThreshold
    }

}
