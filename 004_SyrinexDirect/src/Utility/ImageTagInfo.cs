using System;
using System.Text;
using System.Xml.Serialization;
using System.Drawing;
using System.Drawing.Imaging;

namespace Syrinex.Direct.Utility
{
    /// <summary>
    /// This is the legacy class for analyzing the EXIF data in the TIFF image file.
    /// This has now been moved to ImageLibrary.dll where it is a managed code.
    /// </summary>
    [Serializable]
    class ImageTagInfo
    {
        #region Public Properties

        /// <summary>
        /// Number of bytes from the begining of the file to the data.
        /// </summary>
        public UInt32 Offset = 0;

        /// <summary>
        /// Number of bytes in the data.
        /// </summary>
        public UInt32 Size = 0;

        /// <summary>
        /// Height of image in number of pixels.
        /// </summary>
        public UInt32 Height = 0;

        /// <summary>
        /// Width of image in number of pixels.
        /// </summary>
        public UInt32 Width = 0;

        /// <summary>
        /// Resolution of the image in dots per inch.
        /// </summary>
        public UInt32 Res = 0;

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// A public parameterless constructor is needed by XmlSerializer; all fields start at zero.
        /// </summary>
        public ImageTagInfo()
        {
        }

        #endregion Public Methods

        #region Temporary methods below.

        #region DumpValues

        /// <summary>
        /// Formats bytes as a hex dump of 16 bytes per row: hex pairs, then characters. A 20-byte
        /// input gives two rows, the second padded with 12 blank three-space cells.
        /// </summary>
        public static string DumpValues(byte[] v)
        {
            StringBuilder s = new StringBuilder();
            int i = 0;
            int j = 0;
            for (i = 0; i < v.Length; i += 16)
            {
                s.Append("\t");
                for (j = 0; j < 16; j++)
                {
                    if ((i + j) < v.Length)
                    {
                        s.Append(v[i + j].ToString("X02") + " ");
                    }
                    else
                    {
                        s.Append("   ");
                    }
                }
                s.Append("\t");
                for (j = 0; j < 16; j++)
                {
                    if ((i + j) < v.Length)
                    {
                        Char c = (Char) v[i + j];
                        // Control bytes below 32 print as dots; bytes of 127 and above are passed
                        // through as characters.
                        if (c < 32)
                        {
                            s.Append(".");
                        }
                        else
                        {
                            s.Append(c);
                        }
                    }
                }
                s.Append("\r\n");
            }
            return (s.ToString());
        }

        #endregion DumpValues

        #region GetValue

        /// <summary>
        /// Extract the value from the PropertyItem object.
        /// </summary>
        /// <param name="item">The PropertyItem object that has already been assigned a PropertyTag.</param>
        /// <returns></returns>
        public static UInt32 GetValue(PropertyItem item)
        {
            // Remains 0 for every type except SHORT and LONG, so a 0 result cannot tell
            // "unsupported type" from a real zero.
            UInt32 u = 0;
            string s = "";
            switch (item.Type)
            {
                case 1:
                    s = "PropertyTagTypeByte";
                    break;
                case 2:
                    s = "PropertyTagTypeASCII";
                    break;
                case 3:
                    s = "PropertyTagTypeShort";
                    // The value is read as signed and then cast, so a SHORT above 32767
                    // sign-extends to a large UInt32 instead of its unsigned value. Only the first
                    // value is read, using the machine's byte order.
                    u = (UInt32) BitConverter.ToInt16(item.Value, 0);
                    break;
                case 4:
                    s = "PropertyTagTypeLong";
                    u = (UInt32) BitConverter.ToInt32(item.Value, 0);
                    break;
                case 5:
                    s = "PropertyTagTypeRational";
                    break;
                case 7:
                    s = "PropertyTagTypeUndefined";
                    break;
                case 9:
                    s = "PropertyTagTypeSLONG";
                    break;
                case 10:
                    s = "PropertyTagTypeSRational";
                    break;
            }
            // Writes the type name to trace output; unknown types write an empty line.
            System.Diagnostics.Trace.WriteLine(s);
            return (u);
        }

        #endregion GetValue

        #endregion
    }

    /*
    Bytes      Component          Value
    -------------------------------------------------------------------
    2          endianness         "II" for little endian
                                  "MM" for big endian
    2          version number     always 42
    4          offset             from the begining of the file
    2          number of fields   
     
        loop for each field to read the field's values
        each field is 12 bytes in length
        ***************************************************************
        2      tag                (see below for tag descriptions)
        2      type               (see below for type names
                                   and component sizes)
        4      # of type          number of components
                                   types components are single
                                   values unless this is 
                                   a "string"
        4      value or           value or offset from 
                 offset           the begining for string 
    
               "Exif version 2.2" section 4.6.2. A Top IFD
               http://www.exif.org
    
    4          offset to next IFD starting from the begining of the
                                  Tiff file.  Zero if there is no
                                  further IFD
     
     */

    /*
     1    BYTE     8-bit unsigned integer.             
     2    ASCII    8-bit byte containing one 7-bit ASCII code.  The
                       final byte is terminated with NULL.
     3    SHORT    16-bit (2-byte) unsigned integer
     4    LONG     32-bit (4-byte) unsigned integer
     5    RATIONAL Two LONGs. The first LONG is the numerator
                       and the second LONG expresses the
                       denominator
     7    UNDEFINED Eight bit byte that can take any value
                       depending on the field definition
     9    SLONG    A 32-bit (4-byte) signed integer (2's complement)
     10   SRATIONAL Two SLONGs. The first SLONG is the numerator
                       and the second SLONG is the denominator
     */
}
