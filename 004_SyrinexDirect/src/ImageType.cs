/*
 * Front and back image kinds, bitonal or grayscale, valued 0 to 3.
 */
using System;

namespace Syrinex.Direct
{
    [Serializable]
    public enum ImageType
    {
        FrontBitonal    = 0x00,
        FrontGrayscale  = 0x01,
        BackBitonal     = 0x02,
        BackGrayscale   = 0x03
    }
}
