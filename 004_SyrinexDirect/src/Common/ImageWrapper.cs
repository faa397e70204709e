/*
 * Carries one image of one capture item: the item's Guid, which image type it is and the raw
 * bytes, plus an optional RawMicr string and an IsVirtual flag that no constructor sets.
 * NewImageWrapper reads the bytes from the item and builds the wrapper around them.
 */
using Syrinex.Imaging;
using System;

namespace Syrinex.Direct.Common
{
    [Serializable()]
    public class ImageWrapper
    {
        public bool IsVirtual { get; set; }

        public ImageWrapper()
		{
		}

        public ImageWrapper(Guid itemGuid, ImageType type, byte[] imageData)
		{
			this.ItemGuid = itemGuid;
            this.ImageType = type;
			this.ImageData = imageData;
		}

        /// <summary>
        /// Returns null, not an empty wrapper, when the item yields no bytes; a VirtualItem with no
        /// ImageProvider returns an empty array and so gets null here.
        /// </summary>
        public static ImageWrapper NewImageWrapper(CaptureItemBase item, ImageType imageType)
        {
            byte[] content = item.GetImageBytes(imageType);
			if (content == null || (content.Length == 0)) 
			{ 
				return null; 
			}
			return new ImageWrapper(item.Id, imageType, content);
        }

        private string _rawMicr;

        public string RawMicr
        {
            get { return _rawMicr; }
            set { _rawMicr = value; }
        }

        private Guid _itemGuid;

        public Guid ItemGuid
		{
			get { return _itemGuid; }
			set { _itemGuid = value; }
		}

        private ImageType _imageType;

        public ImageType ImageType
		{
            get { return _imageType; }
            set { _imageType = value; }
		}

		private byte[] _imageData;

		public byte[] ImageData
		{
			get { return _imageData; }
			set { _imageData = value; }
		}
	}
}
