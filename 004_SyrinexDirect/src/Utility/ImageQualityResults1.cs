/*
 * Bit flags for image-quality failures, one distinct bit per failure from 0x00000001 through
 * 0x40000000, 31 in all, so several failures fit in one int. Bit 0x80000000 is unused, and NoError
 * and None both equal 0.
 */
using System;
using System.Runtime.InteropServices;

namespace Syrinex.Direct.Utility
{
    [Serializable]
    [ComVisible(false)]
    [Flags]
    public enum ImageQualityResults1
    {
        /// <summary>
        /// Test for no error with == NoError, because HasFlag(NoError) is true for every value: a
        /// zero flag is contained in all of them.
        /// </summary>
        NoError = 0x00000000,
        ImageFormatError = 0x00000001,
        FrontImageFormatError = 0x00000002,
        BackImageFormatError = 0x00000004,
        FrontImageDataError = 0x00000008,
        BackImageDataError = 0x00000010,
        TooFewDreamCharacters = 0x00000020,
        TooManyDreamCharacters = 0x00000040,
        DreamRejectPercentageTooHigh = 0x00000080,
        /// <summary>
        /// As an example, 0x00001100 decodes as FrontDensityTooHigh (0x100) plus ExcessiveSkew
        /// (0x1000).
        /// </summary>
        FrontDensityTooHigh = 0x00000100,
        FrontDensityTooLow = 0x00000200,
        BackDensityTooHigh = 0x00000400,
        BackDensityTooLow = 0x00000800,
        ExcessiveSkew = 0x00001000,
        FrontImageIsTooNarrow = 0x00002000,
        FrontImageIsTooWide = 0x00004000,
        FrontImageIsTooShort = 0x00008000,
        FrontImageIsTooTall = 0x00010000,
        FrontImageDataIsTooSmall = 0x00020000,
        FrontImageDataIsTooLarge = 0x00040000,
        BackImageIsTooNarrow = 0x00080000,
        BackImageIsTooWide = 0x00100000,
        BackImageIsTooShort = 0x00200000,
        BackImageIsTooTall = 0x00400000,
        BackImageDataIsTooSmall = 0x00800000,
        BackImageDataIsTooLarge = 0x01000000,
        FrontHasStreaks = 0x02000000,
        BackHasStreaks = 0x04000000,
        FrontBackRatioExcessive = 0x08000000,
        MayBeWrongImage = 0x10000000,
        ImageIsUpSideDown = 0x20000000,
        ImageIsBackwards = 0x40000000,
        None = NoError
    };
}
