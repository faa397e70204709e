using System;
using System.Collections.Generic;

namespace Syrinex.Direct
{
    /// <summary>
    /// This class add the ability to get the properties of a CaptureItem without loading it from the file.
    /// This is done to save loading the images unless the images are actually needed.
    /// </summary>
    public class LightWeightCaptureItem
    {
        public LightWeightCaptureItem()
        {
        }

        /// <summary>
        /// Only identity, sequence and which image kinds exist are kept, not the image bytes.
        /// </summary>
        private Guid _Id;
        private double _CaptureSequence;
        private Guid _TransissionId;

        public Guid Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        public Guid TransissionId
        {
            get { return _TransissionId; }
            set { _TransissionId = value; }
        }
        /// <summary>
        /// Images
        /// </summary>
        private List<ImageType> _Images = new List<ImageType>();
        /// <summary>
        /// No setter; callers add to the list, which is never null.
        /// </summary>
        public List<ImageType> Images
        {
            get { return _Images; }
        }
        /// <summary>
        /// Holds the Capture Sequence or item position within a deposit
        /// </summary>
        public double CaptureSequence
        {
            get { return _CaptureSequence; }
            set { _CaptureSequence = value; }
        }

        /// <summary>
        /// This creates a LightWeight Item from a CaptureItem
        /// </summary>
        static public LightWeightCaptureItem FromItem(CaptureItemBase item)
        {
            var lwitem = new LightWeightCaptureItem();
            lwitem.CaptureSequence = item.CaptureSequence;
            lwitem.Id = item.Id;
            lwitem.TransissionId = item.TransmissionGuid;
            // GetTypes gives each value once, so aliased members do not add an image twice.
            foreach (var it in Syrinex.Direct.FrameworkHelpers.Enum.GetTypes<ImageType>())
            {
                if (!Syrinex.Direct.FrameworkHelpers.Array.IsNullOrEmpty(item.GetImageBytes(it)))
                {
                    lwitem.Images.Add(it);
                }
            }
            return lwitem;
        }
    }
}
