/*
 * Renders images for virtual items instead of reading files. GetImage builds a string dictionary
 * from the item's fields and adds amount values and template defaults. It renders the item's
 * template and converts the result to a 1bpp bitmap. GetImageBytes encodes that bitmap as TIFF.
 * The type argument does not change the rendering, and UpdateImages always throws.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection.Emit;

using Syrinex.EvvaDex.Extensions;

using Syrinex.Capture;
using Syrinex.Imaging;

namespace Syrinex.Direct.Imaging
{
    /// <summary>
    /// Summary description for VirtualImageProvider.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class VirtualImageProvider : IImageProvider
    {
        public VirtualImageProvider()
        {
        }

        /// <summary>
        /// The rendered bitmap is disposed after encoding. ImageFormat.Tiff saves without the
        /// explicit CCITT4 parameter that SaveG4Tiff passes.
        /// </summary>
        public byte[] GetImageBytes(ImageType type, CaptureItemBase item)
        {
            using (MemoryStream m = new MemoryStream())
            {
                using (Image img = GetImage(type, item))
                {
                    img.Save(m, ImageFormat.Tiff);
                    byte[] retStream = m.ToArray();

                    return retStream;
                }
            }
        }

        public Image GetImage(ImageType type, CaptureItemBase item)
        {
            // The cast throws InvalidCastException for any item that is not a VirtualItem.
            VirtualItem virtualItem = (VirtualItem)item;            
            System.Collections.Specialized.StringDictionary values = item.Fields.ToStringDictionary();
            // Values already in the fields take precedence. FormattedAmount and Amount are only
            // added when their keys are absent.
            if(values.ContainsKey("FormattedAmount") == false)
            {
                values["FormattedAmount"] = item.FormattedAmount;
            }
            if (values.ContainsKey("Amount") == false)
            {
                values["Amount"] = item.Amount.ToString();
            }

            foreach (GraphicsElement ge in virtualItem._template.Elements)
            {
                if (ge is DynamicTextElement)
                {
                    DynamicTextElement dte = (DynamicTextElement)ge;
                    // A default is applied only when the key's current value is exactly the empty
                    // string, and only when the default itself is non-empty.
                    if (dte.DefaultValue != string.Empty && values[dte.Key] == string.Empty)
                    {
                        values[dte.Key] = dte.DefaultValue;
                    }
                }
            }

            using (ControlCenter cc = new ControlCenter())
            {
                // for machine virtual wheels the icl block and check digit must be set
                // this way they remain and are printed
                cc.DeviceGetVirtualItem(">987654321>", virtualItem.ItemTypeName,virtualItem.ItemTypeName, true);

                // ToBitonal(Image) copies the render into a Bitmap and thresholds it at brightness
                // 0.5. Pixels brighter than that set their bit in the 1bpp result.
                return ImageUtility.ToBitonal(virtualItem._template.RenderImage(values));
            }
        }

        public bool UpdateImages(bool switchFrontBack, RotateFlipType rotateFlipType, CaptureItemBase item)
        {
            throw new Exception("The method or operation is not implemented.");
        }

    }
}
