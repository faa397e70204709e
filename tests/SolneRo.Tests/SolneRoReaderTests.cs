/*
 * Tests SolneRoReader on check images built in memory with CheckImages. The TIFF files carry pages
 * marked front or back, each a bitonal G4 or gray JPEG strip with an orientation. They are read in
 * both byte orders, behind a stream offset, cut short, in the ImageVision layout, and after
 * rebuilding as a multi-page TIFF. Whether a page came out upright is judged by whether its square
 * sits at the top left.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using BitMiracle.LibTiff.Classic;
using SolneRo;
using Xunit;
using Page = System.Collections.Generic.KeyValuePair<System.Collections.Generic.List<CheckImages.Tag>, byte[]>;

public class SolneRoReaderTests
{
    /// <summary>
    /// Four pages: front and back bitonal with compression 4 (CCITT Group 4), then front and back
    /// gray with compression 6 (JPEG); only the back gray page has orientation 3.
    /// </summary>
    static byte[] CheckTiff(bool bigEndian)
    {
        var w = new CheckImages.Writer(bigEndian);
        byte[] g4 = CheckImages.G4Strip(), jpeg = CheckImages.Jpeg();
        // The back gray page is stored upside down (orientation 3, bottom right); the back bitonal
        // page holds its square at the bottom right. libgdiplus, unlike GDI+, applies a TIFF page's
        // orientation itself, so a turned bitonal page would be turned twice under Mono.
        return w.Tiff(new Page(w.PageTags(4, "F", 1), g4), new Page(w.PageTags(4, "B", 1), CheckImages.G4Strip(false)),
            new Page(w.PageTags(6, "F", 1), jpeg), new Page(w.PageTags(6, "B", 3), jpeg));
    }

    [Fact]
    public void ReadsFrontAndBackOfLittleAndBigEndianTiffs()
    {
        // Both byte orders must give the same result: fronts upright, backs not, and no colour
        // page, so asking for colour returns null.
        foreach (bool bigEndian in new[] { false, true })
        {
            var reader = new SolneRoReader(CheckTiff(bigEndian));
            Assert.True(CheckImages.SquareAtTopLeft(reader.GetFrontImage(ItemColorDepth.Bitonal)));
            Assert.True(CheckImages.SquareAtTopLeft(reader.GetFrontImage(ItemColorDepth.Grayscale)));
            Assert.False(CheckImages.SquareAtTopLeft(reader.GetBackImage(ItemColorDepth.Bitonal)));
            Assert.False(CheckImages.SquareAtTopLeft(reader.GetBackImage(ItemColorDepth.Grayscale)));
            Assert.Null(reader.GetFrontImage(ItemColorDepth.Color));
        }
        // Orientation 5 (row 0 left, column 0 top) is stored transposed: turned back, the square stays top left.
        var w = new CheckImages.Writer(false);
        var turned = new SolneRoReader(w.Tiff(new Page(w.PageTags(6, "F", 5), CheckImages.Jpeg())));
        // Pixel (4,4) must read dark, meaning the square of the transposed page is back at the top
        // left once turned.
        Assert.True(new Bitmap(turned.GetFrontGrayImage()).GetPixel(4, 4).GetBrightness() < 0.5f);
    }

    [Fact]
    public void PageWithoutSideServesBothSidesAndStreamOffsetIsHonoured()
    {
        var w = new CheckImages.Writer(false);
        // A page with no side marker, which the reader is expected to hand out for front and back
        // alike.
        byte[] tiff = w.Tiff(new Page(w.PageTags(4, null, 1), CheckImages.G4Strip()));
        // Seven zero bytes come before the TIFF, and the offset 7 given to AddImageFromStream
        // skips them.
        var stream = new MemoryStream(CheckImages.Concat(new byte[7], tiff));
        var reader = new SolneRoReader();
        reader.AddImageFromStream(stream, 7);
        Assert.True(CheckImages.SquareAtTopLeft(reader.GetFrontBitonalImage()));
        Assert.True(CheckImages.SquareAtTopLeft(reader.GetBackBitonalImage()));
        // The file holds no gray page, so the gray front is null.
        Assert.Null(reader.GetFrontGrayImage());
    }

    [Fact]
    public void TagDataPastTheEndOfTheFileIsRefused()
    {
        var w = new CheckImages.Writer(false);
        byte[] tiff = w.Tiff(new Page(w.PageTags(4, "F", 1), CheckImages.G4Strip()));
        // Cut the file inside the out-of-line tag data that follows the directory.
        Assert.Throws<InvalidDataException>(() => new SolneRoReader(tiff.Take(8 + 2 + 12 * 14 + 4 + 10).ToArray()));
    }

    // The ImageVision form: a 10-entry header directory, a 32-byte key naming the sides ("F", "B",
    // ",180" when stored upside down), then per side a directory and its data at fixed places.
    static byte[] ImageVision(string key)
    {
        var w = new CheckImages.Writer(false);
        byte[] jpeg = CheckImages.Jpeg(), q = null, dc = null, ac = null, scan = null;
        // Walks the JPEG segments from just after the two-byte start marker until the scan segment
        // is found.
        for (int i = 2; scan == null; )
        {
            // The segment length is big-endian and counts its own two bytes, so the next marker
            // starts 2 + length bytes on.
            int marker = jpeg[i + 1], length = jpeg[i + 2] << 8 | jpeg[i + 3];
            // DQT segment: the 64 table bytes follow the one precision and id byte at i+4.
            if (marker == 0xdb) q = jpeg.Skip(i + 5).Take(64).ToArray();
            // DHT class byte 0 marks a DC table, 0x10 an AC table; length minus 3 leaves the table
            // bytes after the two length bytes and the class byte.
            if (marker == 0xc4 && jpeg[i + 4] == 0) dc = jpeg.Skip(i + 5).Take(length - 3).ToArray();
            if (marker == 0xc4 && jpeg[i + 4] == 0x10) ac = jpeg.Skip(i + 5).Take(length - 3).ToArray();
            // The scan data runs from the end of the SOS header to just before the closing
            // two-byte end-of-image marker.
            if (marker == 0xda) scan = jpeg.Skip(i + 2 + length).Take(jpeg.Length - 2 - (i + 2 + length)).ToArray();
            i += 2 + length;
        }
        w.Put(w.Num(10, 2));
        w.Put(w.Num(33775, 2)); w.Put(new byte[10]); // SYRINEX1 = 0: not a multi-page store
        // Nine zero 12-byte entries complete the ten-entry directory, then a zero next-directory
        // offset.
        w.Put(new byte[9 * 12 + 4]);
        // The side key is padded with NULs to exactly 32 bytes, as the reader finds it at a fixed
        // place.
        w.Put(System.Text.Encoding.ASCII.GetBytes(key.PadRight(32, '\0'))); w.Put(new byte[4]);
        // The gray side's extra block holds the JPEG tables at fixed sizes: 64 quantization bytes,
        // DC padded to 32 and AC to 192; a longer table would give a negative array size and
        // throw.
        Side(w, 6, scan, CheckImages.Concat(w.Num(200, 4), w.Num(1, 4), w.Num(200, 4), w.Num(1, 4), new byte[16], new byte[22], q,
            dc.Concat(new byte[32 - dc.Length]).ToArray(), ac.Concat(new byte[192 - ac.Length]).ToArray(), new byte[44]));
        Side(w, 4, CheckImages.G4Strip(false), CheckImages.Concat(w.Num(200, 4), w.Num(1, 4), w.Num(200, 4), w.Num(1, 4)));
        return w.Stream.ToArray();
    }

    static void Side(CheckImages.Writer w, int compression, byte[] data, byte[] extra)
    {
        // Orientation is dropped from each side's directory, and the strip byte count is set to
        // the length of the data written after it.
        var tags = w.PageTags(compression, null, 1).Where(t => t.Id != (ushort)TiffTag.ORIENTATION).ToList();
        tags.First(t => t.Id == (ushort)TiffTag.STRIPBYTECOUNTS).Data = w.Num((ulong)data.Length, 4);
        if (compression == 6)
            foreach (var id in new[] { TiffTag.XPOSITION, TiffTag.YPOSITION, TiffTag.PAGENAME, TiffTag.JPEGQTABLES, TiffTag.JPEGDCTABLES, TiffTag.JPEGACTABLES })
                tags.Add(w.Long(id, 0));
        w.Put(w.Num((ulong)tags.Count, 2));
        // Each 12-byte entry holds id, type, count, then the value padded with zeros to 4 bytes;
        // data longer than 4 bytes is replaced by a zero offset and not written at all.
        foreach (var t in tags) { w.Put(w.Num(t.Id, 2)); w.Put(w.Num(t.Type, 2)); w.Put(w.Num(t.Count, 4)); w.Put(t.Data.Length > 4 ? new byte[4] : t.Data); w.Put(new byte[4 - System.Math.Min(4, t.Data.Length)]); }
        // A zero next-directory offset ends the directory; the extra block and then the image data
        // follow right after it.
        w.Put(new byte[4]);
        w.Put(extra);
        w.Put(data);
    }

    [Fact]
    public void ReadsImageVisionFrontGrayAndBackBitonal()
    {
        var fromStream = new SolneRoReader();
        fromStream.AddImageFromStream(new MemoryStream(ImageVision("FB")));
        // "D" as the second marker names the back side too.
        var backMarkedD = new SolneRoReader();
        backMarkedD.AddImageFromStream(new MemoryStream(ImageVision("FD")));
        // The same layout read through the constructor, through a stream, and with D as the back
        // marker all give an upright gray front and a back whose square is away from the top left.
        foreach (var upright in new[] { new SolneRoReader(ImageVision("FB")), fromStream, backMarkedD })
        {
            Assert.True(CheckImages.SquareAtTopLeft(upright.GetFrontImage(ItemColorDepth.Grayscale)));
            Assert.False(CheckImages.SquareAtTopLeft(upright.GetBackImage(ItemColorDepth.Bitonal)));
        }
        // Turned bitonal pages are left out: libgdiplus turns them by their orientation tag as well.
        var turned = new SolneRoReader(ImageVision("FB,180"));
        // The ,180 key marks the sides as stored upside down: the gray front comes back turned,
        // and the bitonal front is null.
        Assert.False(CheckImages.SquareAtTopLeft(turned.GetFrontImage(ItemColorDepth.Grayscale)));
        Assert.Null(turned.GetFrontImage(ItemColorDepth.Bitonal));
    }

    [Fact]
    public void BuildsMultiPageTiffToBytesAndFile()
    {
        var reader = new SolneRoReader(CheckTiff(false));
        byte[] built = reader.BuildMultiPageTiff();
        string file = Path.GetTempFileName();
        reader.BuildMultiPageTiff(file);
        // Building to a file writes exactly the bytes returned in memory.
        Assert.Equal(built, File.ReadAllBytes(file));
        File.Delete(file);
        using (var t = Tiff.ClientOpen("m", "r", new MemoryStream(built), new TiffStream()))
        {
            // All four pages are kept, and the first directory is the G4 bitonal page with
            // resolution 200.
            Assert.Equal(4, t.NumberOfDirectories());
            Assert.Equal(Compression.CCITTFAX4, (Compression)t.GetField(TiffTag.COMPRESSION)[0].ToInt());
            Assert.Equal(200, t.GetField(TiffTag.XRESOLUTION)[0].ToInt());
        }
        // Read again, the built file keeps the back bitonal page as it was and the gray front
        // upright.
        var again = new SolneRoReader(built);
        Assert.False(CheckImages.SquareAtTopLeft(again.GetBackImage(ItemColorDepth.Bitonal)));
        Assert.True(CheckImages.SquareAtTopLeft(again.GetFrontImage(ItemColorDepth.Grayscale)));
    }
}
