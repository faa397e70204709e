using System;

using Syrinex.Direct.Utility;
using System.Xml.Serialization;

namespace Syrinex.Direct
{
    /// <summary>
    /// Class to contain captured images.
    /// </summary>
    [Serializable()]
    [XmlType(Namespace=DirectNamespace.Direct)]
    public class CaptureImage
    {
        /// <summary>
        /// The four image variants are independent and may each be null. Nothing here checks their
        /// contents.
        /// </summary>
        private byte[] _frontGrayscaleBytes;
        private byte[] _frontBitonalBytes;
        private byte[] _backGrayscaleBytes;
        private byte[] _backBitonalBytes;

        /// <summary>
        /// Instantiates a new instance of the <see cref="T:CaptureImage"/>
        /// class.
        /// </summary>
        public CaptureImage()
        {

        }

        /// <summary>
        /// Returns a byte array containing the back bitonal image
        /// data captured from the device.
        /// </summary>
        public byte[] BackBitonalBytes
        {
            get { return _backBitonalBytes;}
            set {_backBitonalBytes = value;}
        }

        /// <summary>
        /// Returns a byte array containing the back grayscale image
        /// data captured from the device.
        /// </summary>
        public byte[] BackGrayscaleBytes
        {
            get { return _backGrayscaleBytes;}
            set {_backGrayscaleBytes = value;}
        }
        /// <summary>
        /// Returns a byte array containing the front bitonal image
        /// data captured from the device.
        /// </summary>
        public byte[] FrontBitonalBytes
        {
            get { return _frontBitonalBytes;}
            set {_frontBitonalBytes = value;}
        }

        /// <summary>
        /// Returns a byte array containing the front grayscale image
        /// data captured from the device.
        /// </summary>
        public byte[] FrontGrayscaleBytes
        {
            get { return _frontGrayscaleBytes;}
            set {_frontGrayscaleBytes = value;}
        }

    }
}
