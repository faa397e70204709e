using System;
using System.Xml.Serialization;

namespace Syrinex.Direct
{
    /// <summary>
    /// Front or back, bitonal or grayscale; values fixed from 0 to 3.
    /// </summary>
    [Serializable]
    public enum ImageType
    {
        FrontBitonal    = 0x00,
        FrontGrayscale  = 0x01,
        BackBitonal     = 0x02,
        BackGrayscale   = 0x03,

        // Other names the branch client and the upload service use for the four images; each value is listed once by
        // FrameworkHelpers.Enum.GetTypes.
        [XmlIgnore] Front = FrontBitonal, [XmlIgnore] Frontbitonal = FrontBitonal, [XmlIgnore] Bitonal = FrontBitonal,
        [XmlIgnore] FrontBlack = FrontBitonal,
        [XmlIgnore] FrontHighValue = FrontGrayscale, [XmlIgnore] Grayscale = FrontGrayscale, [XmlIgnore] FrontColor = FrontGrayscale,
        [XmlIgnore] Back = BackBitonal, [XmlIgnore] Backbitonal = BackBitonal, [XmlIgnore] BackBlack = BackBitonal,
        [XmlIgnore] BackHighValue = BackGrayscale, [XmlIgnore] BackColor = BackGrayscale,
        [XmlIgnore] FrontDef = FrontBitonal, [XmlIgnore] DocToEdit = BackBitonal
    }
}
