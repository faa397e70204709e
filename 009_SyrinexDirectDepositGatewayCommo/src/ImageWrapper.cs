/*
 * Holds one captured image of an item: its bytes, image type, raw MICR line and a virtual flag,
 * keyed by the item's Guid. A second constructor builds this type from the same-named wrapper in
 * Syrinex.Direct.Common, so images can pass from that type into this one.
 */
using System;
using System.Xml.Serialization;
using System.Diagnostics;
using Syrinex.Direct.Common;

namespace Syrinex.Direct.DepositGateway.Common {
        /// <summary>
        /// Wrapper for an image from a capture device
        /// </summary>
        [DebuggerDisplay("ItemGuid={ItemGuid} ImageType={ImageType} ImageData={ImageData} IsVirtual={IsVirtual} RawMicr={RawMicr}")]
        public class ImageWrapper {
            private Guid _itemGuid;
            private ImageType _imageType;
            private byte[] _imageData;
            private string _rawMicr;
            private bool _isVirtual;

            public ImageWrapper() { }

            /// <summary>
            /// Built this way, RawMicr stays null and IsVirtual stays false.
            /// </summary>
            public ImageWrapper(Guid itemGuid, ImageType type, byte[] imageData) {
                ItemGuid = itemGuid;
                ImageType = type;
                ImageData = imageData;
            }

            /// <summary>
            /// Copies four values; IsVirtual is not carried over and stays false. The parameter
            /// type is fully qualified because the bare name ImageWrapper resolves to this class.
            /// </summary>
            public ImageWrapper(Syrinex.Direct.Common.ImageWrapper i) {
                this.ImageData = i.ImageData;
                this.ImageType = i.ImageType;
                this.ItemGuid = i.ItemGuid;
                this.RawMicr = i.RawMicr;
            }

            public string RawMicr
            {
                get { return _rawMicr; }
                set { _rawMicr = value; }
            }

            public Guid ItemGuid {
                get { return _itemGuid; }
                set { _itemGuid = value; }
            }

            public ImageType ImageType {
                get { return _imageType; }
                set { _imageType = value; }
            }

            public byte[] ImageData {
                get { return _imageData; }
                set { _imageData = value; }
            }

            public bool IsVirtual
            {
                get { return _isVirtual;  }
                set { _isVirtual = value; }
            }
        }
    }
