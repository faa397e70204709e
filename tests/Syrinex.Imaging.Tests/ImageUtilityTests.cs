/*
 * Tests ImageUtility's file and in-memory conversions: bitonal G4 TIFFs, grayscale JPEGs, overlay
 * stamping, resolution handling, thresholding and palette mapping. Sample supplies a known 40x20
 * picture. ReadTiff decodes written TIFFs with LibTiff.Net into row-major gray bytes, so pixel
 * (x,y) sits at index y*width+x, with black 0 and white 255. The file-based methods return 0 on
 * success, and the missing-file cases return -1.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using BitMiracle.LibTiff.Classic;
using Syrinex.Imaging;
using Xunit;

public class ImageUtilityTests
{
    // A 40x20 white image at 200 dpi with a black 10x10 square at (5,5) and a mid-gray pixel at (30,10).
    internal static Bitmap Sample()
    {
        var b = new Bitmap(40, 20, PixelFormat.Format24bppRgb);
        b.SetResolution(200, 200);
        using (var g = Graphics.FromImage(b))
        {
            g.Clear(Color.White);
            g.FillRectangle(Brushes.Black, 5, 5, 10, 10);
        }
        // Gray 130 lies just above the default threshold, which lets the tests tell the default
        // threshold apart from a higher one.
        b.SetPixel(30, 10, Color.FromArgb(130, 130, 130));
        return b;
    }

    // Decodes a TIFF to top-left ordered gray levels (0 black, 255 white) and checks its compression.
    internal static byte[] ReadTiff(byte[] tiff, Compression compression, out int width)
    {
        using (var t = Tiff.ClientOpen("m", "r", new MemoryStream(tiff), new TiffStream()))
        {
            Assert.Equal(compression, (Compression)t.GetField(TiffTag.COMPRESSION)[0].ToInt());
            width = t.GetField(TiffTag.IMAGEWIDTH)[0].ToInt();
            int height = t.GetField(TiffTag.IMAGELENGTH)[0].ToInt();
            var rgba = new int[width * height];
            // Top-left orientation makes row 0 the image's top, matching Bitmap coordinates.
            Assert.True(t.ReadRGBAImageOriented(width, height, rgba, Orientation.TOPLEFT));
            var gray = new byte[rgba.Length];
            // GetG takes the green channel of each packed RGBA value, which equals the level for
            // gray output.
            for (int i = 0; i < rgba.Length; i++) gray[i] = (byte)Tiff.GetG(rgba[i]);
            return gray;
        }
    }

    /// <summary>
    /// A GUID prefix keeps repeated runs from sharing files.
    /// </summary>
    static string Temp(string name) { return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + name); }

    [Fact]
    public void BitmapToBitonalWritesG4TiffFromBmpAndPngFiles()
    {
        using (var b = Sample())
        {
            // GDI+ writes a new bitmap saved without a format as PNG, as the capture code does.
            foreach (var format in new[] { ImageFormat.Bmp, ImageFormat.Png })
            {
                string src = Temp("f.bmp"), tif = Temp("f.tif");
                // The name ends in .bmp even when PNG data is written, so the conversion must
                // accept content that does not match the extension.
                b.Save(src, format);
                Assert.Equal(0, ImageUtility.BitmapToBitonal(src, tif));
                int w;
                byte[] px = ReadTiff(File.ReadAllBytes(tif), Compression.CCITTFAX4, out w);
                Assert.Equal(40, w);
                // Index 10*40+10 falls inside the black square, while 2*40+2 lies in the white
                // margin.
                Assert.Equal(0, px[10 * w + 10]);
                Assert.Equal(255, px[2 * w + 2]);
                File.Delete(src); File.Delete(tif);
            }
        }
        // A missing source returns -1 rather than throwing.
        Assert.Equal(-1, ImageUtility.BitmapToBitonal(Temp("missing.bmp"), Temp("x.tif")));
    }

    [Fact]
    public void BitmapToGrayScaleWritesJpeg()
    {
        string src = Temp("f.bmp"), jpg = Temp("f.jpg");
        using (var b = Sample()) b.Save(src, ImageFormat.Bmp);
        Assert.Equal(0, ImageUtility.BitmapToGrayScale(src, jpg));
        using (var j = new Bitmap(jpg))
        {
            Assert.Equal(ImageFormat.Jpeg.Guid, j.RawFormat.Guid);
            Assert.True(j.GetPixel(10, 10).R < 40);
            // The gray pixel stays mid-range rather than being thresholded, allowing for JPEG
            // loss.
            Assert.InRange(j.GetPixel(30, 10).R, 100, 160);
            Assert.True(j.GetPixel(2, 2).R > 215);
        }
        File.Delete(src); File.Delete(jpg);
    }

    [Fact]
    public void ImageOverlayStampsTiffAndJpegInPlace()
    {
        string blank = Temp("w.bmp"), tif = Temp("b.tif"), jpg = Temp("b.jpg"), stamp = Temp("s.bmp");
        using (var b = new Bitmap(40, 20, PixelFormat.Format24bppRgb))
        {
            b.SetResolution(200, 200);
            using (var g = Graphics.FromImage(b)) g.Clear(Color.White);
            b.Save(blank, ImageFormat.Bmp);
        }
        Assert.Equal(0, ImageUtility.BitmapToBitonal(blank, tif));
        Assert.Equal(0, ImageUtility.BitmapToGrayScale(blank, jpg));
        using (var s = Sample()) s.Save(stamp);
        // Both outputs are rewritten in place, and each now carries the stamp's black square.
        Assert.Equal(0, ImageUtility.ImageOverlay(tif, jpg, stamp));
        int w;
        byte[] px = ReadTiff(File.ReadAllBytes(tif), Compression.CCITTFAX4, out w);
        Assert.Equal(0, px[10 * w + 10]);
        Assert.Equal(255, px[2 * w + 2]);
        using (var j = new Bitmap(jpg))
        {
            Assert.True(j.GetPixel(10, 10).R < 40);
            Assert.True(j.GetPixel(2, 2).R > 215);
        }
        // An empty JPEG path stamps the TIFF alone; a missing TIFF fails.
        Assert.Equal(0, ImageUtility.ImageOverlay(tif, "", stamp));
        Assert.Equal(-1, ImageUtility.ImageOverlay(Temp("none.tif"), "", stamp));
        foreach (var f in new[] { blank, tif, jpg, stamp }) File.Delete(f);
    }

    [Fact]
    public void SaveG4TiffWritesTiffAt200DpiUnless200Or240()
    {
        // libgdiplus saves no 1bpp TIFF and ignores the G4 parameter, so a 24bpp image is given here.
        using (var b = Sample())
        {
            b.SetResolution(96, 96);
            var m = new MemoryStream();
            ImageUtility.SaveG4Tiff(b, m);
            // The 96 dpi input had its own resolution changed to 200 dpi.
            Assert.Equal(200f, b.HorizontalResolution);
            using (var t = new Bitmap(new MemoryStream(m.ToArray())))
            {
                Assert.Equal(ImageFormat.Tiff.Guid, t.RawFormat.Guid);
                Assert.Equal(Color.Black.ToArgb(), t.GetPixel(10, 10).ToArgb());
            }
            b.SetResolution(240, 240);
            ImageUtility.SaveG4Tiff(b, new MemoryStream());
            // A 240 dpi input is left unchanged.
            Assert.Equal(240f, b.HorizontalResolution);
        }
    }

    [Fact]
    public void ToBitonalSetsWhiteOnlyAboveTheThreshold()
    {
        using (var b = Sample())
        using (var half = ImageUtility.ToBitonal(b))
        using (var high = ImageUtility.ToBitonal(b, 0.6f))
        {
            Assert.Equal(PixelFormat.Format1bppIndexed, half.PixelFormat);
            Assert.Equal(Color.Black.ToArgb(), half.GetPixel(10, 10).ToArgb());
            Assert.Equal(Color.White.ToArgb(), half.GetPixel(2, 2).ToArgb());
            // Gray 130 has brightness 0.51.
            Assert.Equal(Color.White.ToArgb(), half.GetPixel(30, 10).ToArgb());
            // At a 0.6 threshold the same 0.51 gray falls below the cut and turns black.
            Assert.Equal(Color.Black.ToArgb(), high.GetPixel(30, 10).ToArgb());
        }
    }

    [Fact]
    public void ToBitonalUnsafeTurnsColorsGray()
    {
        using (var b = new Bitmap(5, 3, PixelFormat.Format24bppRgb))
        {
            for (int y = 0; y < 3; y++) for (int x = 0; x < 5; x++) b.SetPixel(x, y, Color.FromArgb(30, 60, 90));
            Assert.True(ImageUtility.ToBitonalUnsafe(b));
            // (30,60,90) becomes 60 in every channel, which equals the mean (30+60+90)/3.
            for (int y = 0; y < 3; y++) for (int x = 0; x < 5; x++) Assert.Equal(Color.FromArgb(60, 60, 60).ToArgb(), b.GetPixel(x, y).ToArgb());
        }
    }

    [Fact]
    public void ToGrayscaleMapsLumaToPaletteIndex()
    {
        using (var b = new Bitmap(2, 1, PixelFormat.Format24bppRgb))
        {
            b.SetPixel(0, 0, Color.Red);
            b.SetPixel(1, 0, Color.White);
            using (var g = ImageUtility.ToGrayscale(b))
            {
                Assert.Equal(PixelFormat.Format8bppIndexed, g.PixelFormat);
                // Pure red maps to level 76, the red luma weight 0.299 times 255, read back
                // through the gray palette.
                Assert.Equal(Color.FromArgb(76, 76, 76).ToArgb(), g.GetPixel(0, 0).ToArgb());
                Assert.Equal(Color.White.ToArgb(), g.GetPixel(1, 0).ToArgb());
            }
        }
    }

    [Fact]
    public void BitmapToBitonalTiffKeepsBlackAndWhiteForColorAndBitonalInput()
    {
        using (var color = Sample())
        using (var bitonal = ImageUtility.ToBitonal(color))
        {
            // Each of a color and a 1bpp image, by scan lines and by one strip buffer (40 px rows pad to 8 GDI+ bytes).
            foreach (var img in new[] { color, bitonal })
                foreach (bool byScanlines in new[] { true, false })
                {
                    int w;
                    // The scan-line path and the single-buffer path must produce the same pixels.
                    byte[] px = ReadTiff(ImageUtility.BitmapToBitonalTiff(img, byScanlines), Compression.CCITTFAX4, out w);
                    Assert.Equal(0, px[10 * w + 10]);
                    Assert.Equal(255, px[2 * w + 2]);
                    // Pixel (30,10) comes out black from the color image, but white from the
                    // bitonal input, which had already thresholded gray 130 to white.
                    Assert.Equal(img == color ? 0 : 255, px[10 * w + 30]);
                }
        }
    }
}
