/*
 * Builds the small images and TIFF byte streams the SolneRo tests read. Sample draws the page,
 * G4Strip and Jpeg pass it through ImageUtility's conversions and return the encoded bytes, and
 * SquareAtTopLeft reads a decoded image back to tell which corner holds the square. Writer
 * assembles TIFF files byte by byte from Tag lists that PageTags fills, in either byte order, so a
 * test can hand its own encoded strips to a TIFF reader. A Writer keeps appending to one stream,
 * so each file needs a Writer of its own.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using BitMiracle.LibTiff.Classic;
using Syrinex.Imaging;

// Makes the small check images the tests read: a 40x20 white image with a black 10x10 square at
// its top left (or bottom right), as a single-strip G4 page or a grayscale JPEG, and TIFFs built
// from them.
static class CheckImages
{
    /// <summary>
    /// Besides sizing Sample's bitmap, these go into every page directory PageTags makes and fix
    /// the points SquareAtTopLeft samples.
    /// </summary>
    public const int Width = 40, Height = 20;

    /// <summary>
    /// Draws a 24-bit RGB page at 200 dpi, cleared to white, then a black 10x10 square at (0,0), or
    /// at (30,10) when topLeft is false, so that it touches the bottom right corner of the 40x20
    /// page.
    /// </summary>
    static Bitmap Sample(bool topLeft)
    {
        var b = new Bitmap(Width, Height, PixelFormat.Format24bppRgb);
        b.SetResolution(200, 200);
        using (var g = Graphics.FromImage(b))
        {
            g.Clear(Color.White);
            g.FillRectangle(Brushes.Black, topLeft ? 0 : Width - 10, topLeft ? 0 : Height - 10, 10, 10);
        }
        return b;
    }

    // The G4 strip of the page that BitmapToBitonalTiff makes.
    public static byte[] G4Strip(bool topLeft = true)
    {
        // LibTiff reads the bitonal TIFF from memory, and ReadRawStrip copies strip 0 still
        // compressed, so the bytes can be placed into another TIFF unchanged.
        using (var b = Sample(topLeft))
        using (var t = Tiff.ClientOpen("m", "r", new MemoryStream(ImageUtility.BitmapToBitonalTiff(b, false)), new TiffStream()))
        {
            var strip = new byte[t.RawStripSize(0)];
            t.ReadRawStrip(0, strip, 0, strip.Length);
            return strip;
        }
    }

    // A one-component JPEG from the native grayscale conversion.
    public static byte[] Jpeg()
    {
        // Both paths come from GetTempFileName; the BMP is written and closed before the
        // conversion reads it, and both files are deleted once the JPEG bytes are in memory.
        string bmp = Path.GetTempFileName(), jpg = Path.GetTempFileName();
        using (var b = Sample(true)) b.Save(bmp, ImageFormat.Bmp);
        ImageUtility.BitmapToGrayScale(bmp, jpg);
        byte[] data = File.ReadAllBytes(jpg);
        File.Delete(bmp); File.Delete(jpg);
        return data;
    }

    // True when the image's dark square sits at its top left, false when at its bottom right.
    public static bool SquareAtTopLeft(Image image)
    {
        var b = new Bitmap(image);
        // Samples one pixel inside each possible square, (4,4) and (35,15), counting brightness
        // under 0.5 as dark; both dark or both light matches neither layout, so it throws.
        bool topLeft = b.GetPixel(4, 4).GetBrightness() < 0.5f, bottomRight = b.GetPixel(Width - 5, Height - 5).GetBrightness() < 0.5f;
        if (topLeft == bottomRight) throw new InvalidOperationException("No square found.");
        return topLeft;
    }

    /// <summary>
    /// One directory entry. Data already holds the value in the Writer's byte order, and its length
    /// decides whether Tiff stores it inline (4 bytes or fewer) or after the directory.
    /// </summary>
    public class Tag
    {
        public ushort Id, Type; public uint Count; public byte[] Data;
    }

    public class Writer
    {
        readonly bool _big;
        public readonly MemoryStream Stream = new MemoryStream();
        public Writer(bool bigEndian) { _big = bigEndian; }

        /// <summary>
        /// Writes the low size bytes of v, least significant first, or in reverse for big-endian;
        /// higher bytes are dropped. Example: Num(42, 2) is {42, 0} little-endian and {0, 42}
        /// big-endian.
        /// </summary>
        public byte[] Num(ulong v, int size)
        {
            var b = new byte[size];
            for (int i = 0; i < size; i++) b[_big ? size - 1 - i : i] = (byte)(v >> (8 * i));
            return b;
        }
        public void Put(byte[] b) { Stream.Write(b, 0, b.Length); }
        /// <summary>
        /// Type codes follow TIFF: 2 ASCII, 3 SHORT, 4 LONG, 5 RATIONAL. A RATIONAL is two LONGs,
        /// here n over 1, so 200 dpi is stored as 200/1; the ASCII count includes the closing NUL.
        /// </summary>
        public Tag Short(TiffTag id, int v) { return new Tag { Id = (ushort)id, Type = 3, Count = 1, Data = Num((ulong)v, 2) }; }
        public Tag Long(TiffTag id, uint v) { return new Tag { Id = (ushort)id, Type = 4, Count = 1, Data = Num(v, 4) }; }
        public Tag Rational(TiffTag id, uint n) { return new Tag { Id = (ushort)id, Type = 5, Count = 1, Data = Concat(Num(n, 4), Num(1, 4)) }; }
        public Tag Ascii(TiffTag id, string s) { return new Tag { Id = (ushort)id, Type = 2, Count = (uint)s.Length + 1, Data = Encoding.ASCII.GetBytes(s + "\0") }; }

        // The tags a page of the given compression needs, with its side in the description when given.
        public List<Tag> PageTags(int compression, string side, int orientation)
        {
            // Entries are listed in ascending tag id, as a TIFF directory requires, which is why
            // the description goes between PHOTOMETRIC and STRIPOFFSETS. Compression 6 (JPEG) gets
            // 8-bit BlackIsZero, any other value 1-bit WhiteIsZero. STRIPOFFSETS and
            // STRIPBYTECOUNTS hold 0 here because Tiff writes their real values.
            var tags = new List<Tag> { Long(TiffTag.IMAGEWIDTH, Width), Long(TiffTag.IMAGELENGTH, Height),
                Short(TiffTag.BITSPERSAMPLE, compression == 6 ? 8 : 1), Short(TiffTag.COMPRESSION, compression),
                Short(TiffTag.PHOTOMETRIC, compression == 6 ? 1 : 0) };
            if (side != null) tags.Add(Ascii(TiffTag.IMAGEDESCRIPTION, "<Image Side=\"" + side + "\"/>"));
            tags.Add(Long(TiffTag.STRIPOFFSETS, 0));
            tags.Add(Short(TiffTag.ORIENTATION, orientation));
            tags.Add(Short(TiffTag.SAMPLESPERPIXEL, 1));
            tags.Add(Long(TiffTag.ROWSPERSTRIP, Height));
            tags.Add(Long(TiffTag.STRIPBYTECOUNTS, 0));
            tags.Add(Rational(TiffTag.XRESOLUTION, 200));
            tags.Add(Rational(TiffTag.YRESOLUTION, 200));
            tags.Add(Short(TiffTag.RESOLUTIONUNIT, 2));
            return tags;
        }

        // Writes a standard TIFF: each page's directory, then its out-of-line data and strip.
        public byte[] Tiff(params KeyValuePair<List<Tag>, byte[]>[] pages)
        {
            // Header: II or MM for the byte order, 42, then the first directory at offset 8,
            // directly after this header.
            Put(_big ? new byte[] { 0x4d, 0x4d } : new byte[] { 0x49, 0x49 });
            Put(Num(42, 2)); Put(Num(8, 4));
            for (int p = 0; p < pages.Length; p++)
            {
                var tags = pages[p].Key; byte[] strip = pages[p].Value;
                // extra is where out-of-line values start, just past this directory's count, its
                // 12-byte entries and the next-directory offset, and the strip follows them.
                // Example: the first page with a side has 14 tags, so extra = 8 + 2 + 168 + 4 =
                // 182; its 18-byte description and two 8-byte rationals take 34 bytes, putting the
                // strip at 216.
                long extra = Stream.Position + 2 + 12 * tags.Count + 4, stripAt = extra;
                foreach (var t in tags) if (t.Data.Length > 4) stripAt += t.Data.Length;
                Put(Num((ulong)tags.Count, 2));
                foreach (var t in tags)
                {
                    Put(Num(t.Id, 2)); Put(Num(t.Type, 2)); Put(Num(t.Count, 4));
                    // Offsets come from the running extra in tag order, the same order the values
                    // are written after the directory, so each offset points at its own value.
                    byte[] value = t.Id == (ushort)TiffTag.STRIPOFFSETS ? Num((ulong)stripAt, 4)
                        : t.Id == (ushort)TiffTag.STRIPBYTECOUNTS ? Num((ulong)strip.Length, 4)
                        : t.Data.Length > 4 ? Num((ulong)extra, 4) : t.Data;
                    if (t.Data.Length > 4 && t.Id != (ushort)TiffTag.STRIPOFFSETS) extra += t.Data.Length;
                    // Values shorter than 4 bytes get zeros after them, so a SHORT fills the first
                    // two bytes of its field in either byte order.
                    Put(value); Put(new byte[4 - value.Length]);
                }
                // The next page's directory starts right after this page's strip, and the last
                // page writes 0 to end the chain.
                Put(Num(p + 1 < pages.Length ? (ulong)(stripAt + strip.Length) : 0, 4));
                foreach (var t in tags) if (t.Data.Length > 4) Put(t.Data);
                Put(strip);
            }
            return Stream.ToArray();
        }
    }

    /// <summary>
    /// Joins the arrays, in the order given, into one new array.
    /// </summary>
    public static byte[] Concat(params byte[][] parts)
    {
        var m = new MemoryStream();
        foreach (var p in parts) m.Write(p, 0, p.Length);
        return m.ToArray();
    }
}
