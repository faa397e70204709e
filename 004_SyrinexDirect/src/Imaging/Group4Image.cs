/*
 * Wraps a CCITT Group 4 TIFF held as raw file bytes. GDI+ decodes the bytes to get the width,
 * height and horizontal resolution. The TIFF strip offset and byte count tags then locate the
 * compressed strip, which is copied into ImageData, while Image keeps the whole file. The
 * byte-array constructor drives this through the byte[] overload of GetImageInfo, which calls the
 * tag-scanning overload to find the strip. A second overload takes a GDI+ Image, converts it to
 * bitonal and encodes it as a G4 TIFF in memory before doing the same extraction.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Data.SqlTypes;
using System.IO;
using System.Text;
using System.Xml.Serialization;

using Syrinex.Direct.Utility;

namespace Syrinex.Direct.Imaging
{
    /// <summary>
    /// Summary description for Group4Image.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class Group4Image
    {
        public Group4Image()
        {
        }

        /// <summary>
        /// The public fields are passed by ref, so the parser writes straight into them. Image is
        /// set as a side effect inside the parser. Null input, or input that does not decode as
        /// 1bpp indexed, throws ArgumentException.
        /// </summary>
        public Group4Image(byte[] g4Tiff)
        {
            GetImageInfo(g4Tiff, ref Width, ref Height, ref Resolution, ref ImageData);
        }

        /// <summary>
        /// Builds a text hex dump with 16 bytes per row: a tab, each byte as two uppercase hex
        /// digits plus a space, another tab, then one character per byte. For example, bytes 0x41
        /// 0x0A give "41 0A " followed by 14 blank triples and then "A.". An empty array returns an
        /// empty string.
        /// </summary>
        public static string DumpValues(byte[] v)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            
            int i = 0;
            int j = 0;

            for(i = 0; i < v.Length; i+=16)
            {
                sb.Append("\t");

                // On a short final row, missing bytes are padded with three spaces so the
                // character column starts at the same place.
                for(j = 0; j < 16; j++)
                {
                    if(i + j < v.Length)
                    {
                        sb.Append(v[i + j].ToString("X02") + " ");
                    }
                    else
                    {
                        sb.Append("   ");
                    }
                }

                sb.Append("\t");
                
                for(j = 0; j < 16; j++)
                {
                    if(i + j < v.Length)
                    {
                        // Bytes below 32 print as '.'. Every other byte is cast straight to a char
                        // with the same code, so 0x41 prints as 'A'.
                        char va = (char)v[i + j];
                        if(va < 32)
                        {
                            sb.Append(".");
                        }
                        else
                        {
                            sb.Append(va);
                        }
                    }
                }

                sb.Append("\r\n");
            }

            return sb.ToString();            
        }

        /// <summary>
        /// Returns the first numeric value of a GDI+ property item. For SHORT (type 3) it reads the
        /// first two bytes and for LONG (type 4) the first four, using BitConverter in machine byte
        /// order. Every other type returns 0. For example, a SHORT item with Value {0x10, 0x00}
        /// gives 16 on a little-endian host. A negative Int16 is sign-extended by the cast, so
        /// 0xFFFF becomes 4294967295.
        /// </summary>
        public static uint GetValue(PropertyItem item)
        {
            uint value = 0;

            string type = string.Empty;

            switch(item.Type)
            {
                case 1: // PropertyTagTypeByte   
                {
                    type = "PropertyTagTypeByte";
                    break;
                }
                case 2: // PropertyTagTypeASCII  
                {
                    type = "PropertyTagTypeASCII";
                    break;
                }
                case 3: // PropertyTagTypeShort  
                {
                    type = "PropertyTagTypeShort";
                    value =  (uint)System.BitConverter.ToInt16(item.Value, 0);
                    break;
                }
                case 4: // PropertyTagTypeLong   
                {                
                    type = "PropertyTagTypeLong";
                    value =  (uint)System.BitConverter.ToInt32(item.Value, 0);
                    break;
                }
                case 5: // PropertyTagTypeRational    
                {
                    type = "PropertyTagTypeRational";
                    break;
                }
                case 7: // PropertyTagTypeUndefined   
                {
                    type = "PropertyTagTypeUndefined";
                    break;
                }
                case 9: // PropertyTagTypeSLONG   
                {
                    type = "PropertyTagTypeSLONG";
                    break;
                }
                case 10: // PropertyTagTypeSRational     
                {
                    type = "PropertyTagTypeSRational";
                    break;
                }
                default:
                {
                    break;
                }
            }

            return value;
        }

        /// <summary>
        /// Scans every property item. It stores the first value of tag 0x0111 (strip offsets) in
        /// offset and of tag 0x0117 (strip byte counts) in size. A missing tag leaves the caller's
        /// value unchanged, and the callers here pass 0.
        /// </summary>
        private void GetImageInfo(System.Drawing.Image g4Image, ref int offset, ref int size)
        {
            PropertyItem[] items = g4Image.PropertyItems;

            uint value = 0;

            foreach(PropertyItem item in items)
            {   
                value = GetValue(item);
                Syrinex.Direct.Utility.PropertyIdTags t = (PropertyIdTags)item.Id;
      
                switch(item.Id)
                {
                    case 0x0111: // PropertyTagStripOffsets   
                    {
                        offset = (int)value;
                        break;
                    }

                    case 0x0117: // PropertyTagStripBytesCount  
                    {
                        size = (int)value;
                        break;
                    }

                    default:
                    {
                        break;
                    }
                }                    
            }
        }

        /// <summary>
        /// Decodes the bytes through GDI+, then seeks the same MemoryStream to the strip offset and
        /// copies size bytes into imageData. This works because the offset is a byte position
        /// within the original file bytes.
        /// </summary>
        private void GetImageInfo(byte[] g4Tiff, ref int width, ref int height, ref float resolution, ref byte[] imageData)
        {
            int offset = 0;
            int size = 0;            
            
            // Checked first so the exception names the g4Tiff buffer.
            if(g4Tiff == null)
            {
                throw new System.ArgumentException("Image Buffer cannot be null", "g4Tiff");
            }
            
            using(MemoryStream m = new MemoryStream(g4Tiff))
            using(Image g4Image = System.Drawing.Image.FromStream(m))
            {
                width = g4Image.Width;
                height = g4Image.Height;

                // Only 1bpp indexed images are accepted. An 8-bit or colour image throws here,
                // before any strip is read.
                if(g4Image.PixelFormat == PixelFormat.Format1bppIndexed)
                {
                    resolution = g4Image.HorizontalResolution;
                }
                else
                {
                    throw new System.ArgumentException("Must be Format1bppIndexed", "g4Tiff");
                }
                
                GetImageInfo(g4Image, ref offset, ref size);

                imageData = new byte[size];
                
                m.Seek(offset, SeekOrigin.Begin);


                m.Read(imageData, 0, size);

                // ToArray returns the whole buffer whatever the stream position, so Image holds
                // the complete TIFF file rather than just the strip.
                this.Image = m.ToArray();
            }
        }

        /// <summary>
        /// Converts a non-bitonal image to bitonal using _defaultBrightness and saves it as a G4
        /// TIFF into ms. It reloads the TIFF to read its strip tags, then copies the strip from ms
        /// into imageData and the whole TIFF into Image. A null img returns with nothing changed.
        /// </summary>
        private void GetImageInfo(System.Drawing.Image img, ref int width, ref int height, ref float resolution, ref byte[] imageData)
        {
            int offset = 0;
            int size = 0;

            if (img == null) 
                return;

            width = img.Width;
            height = img.Height;

            Image bitonalImg = null;
            using (MemoryStream ms = new MemoryStream())
            {
                if (img.PixelFormat != PixelFormat.Format1bppIndexed){
                    //Use _defaultBrightness to try to prevent scans that are uniformly dull from being lower quality than images that contain brighter whites as given files
                    Bitmap bitonalBmp = ImageUtility.ToBitonal(img, _defaultBrightness);
                    ImageUtility.SaveG4Tiff(bitonalBmp, ms);
                    // The reload is needed because the strip offset and length exist only in the
                    // encoded TIFF's tags, not on the bitmap in memory.
                    bitonalImg = System.Drawing.Image.FromStream(ms);
                    
                    // This is read after SaveG4Tiff, which resets any resolution other than 200 or
                    // 240 dpi to 200. A 300 dpi scan therefore reports 200.
                    resolution = bitonalBmp.HorizontalResolution;
                    bitonalBmp.Dispose();
                }
                
                if(bitonalImg != null){
                    GetImageInfo(bitonalImg, ref offset, ref size);
                    bitonalImg.Dispose();
                }

                imageData = new byte[size]; 
                // The strip offset taken from the reloaded TIFF's tags is a position within ms,
                // which still holds the encoded file.
                ms.Seek(offset, SeekOrigin.Begin);                 
                ms.Read(imageData, 0, size);                
                Image = ms.ToArray();                          
            }
        }
        
        /// <summary>
        /// Writes the full TIFF in Image, not ImageData. FileMode.Create replaces any existing file
        /// of that name.
        /// </summary>
        public void WriteImage(string fileName)
        {
            FileInfo fi = new FileInfo(fileName);

            FileStream fs = fi.Open(FileMode.Create);

            fs.Write(Image, 0, Image.Length);

            fs.Close();
        }

        /// <summary>
        /// Both arrays serialize to XML as hexBinary text. ImageData is only the compressed strip,
        /// while Image is the complete TIFF file.
        /// </summary>
        [System.Xml.Serialization.XmlElement(DataType = "hexBinary")] 
        public byte[] ImageData;
        [System.Xml.Serialization.XmlElement(DataType = "hexBinary")]
        public byte[] Image;

        public int Height;
        public int Width;

        /// <summary>
        /// Horizontal dots per inch of the decoded or converted image.
        /// </summary>
        public float Resolution;

        ///<summary>
        ///Brightness threshold used when converting non-bitonal images.
        ///</summary>
        private float _defaultBrightness = 0.3f;
    }    
}
