// Stand-in for the capture engine server's item rebuilt from its stored images (no file of this tree holds the
// server): an item of the given id whose images come from the given provider.
using System;
using Syrinex.Direct.Collections;
using Syrinex.Direct.Imaging;

namespace Syrinex.Direct.CaptureServer
{
    public class EncryptedItem : PhysicalItem
    {
        public EncryptedItem(Guid itemId, IImageProvider imageProvider)
        {
            Id = itemId;
            ImageProvider = imageProvider;
        }

        public CaptureFieldDictionary Fields
        {
            get { return CustomFields; }
        }
    }
}
