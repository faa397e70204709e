/*
 * Checks SolneRo's TIFF dump reader against files built by CheckImages.Writer, and also tests the
 * format-name helpers and SSRSTicket expiry. The TIFF test runs once for each byte order with the
 * same two-page G4 file and inspects the second directory. It ends with a file that has no
 * byte-order mark.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using SolneRo;
using SolneRo.Tiff;
using Xunit;
using Page = System.Collections.Generic.KeyValuePair<System.Collections.Generic.List<CheckImages.Tag>, byte[]>;

public class TiffDumpAndHelperTests
{
    [Fact]
    public void TiffFileDumpsHeaderDirectoriesAndTagsInEitherByteOrder()
    {
        foreach (bool bigEndian in new[] { false, true })
        {
            var w = new CheckImages.Writer(bigEndian);
            byte[] g4 = CheckImages.G4Strip();
            string path = Path.GetTempFileName();
            // Both pages share one G4 strip, but the second has side B and orientation 3, so
            // values read from page one would fail the checks below.
            File.WriteAllBytes(path, w.Tiff(new Page(w.PageTags(4, "F", 1), g4), new Page(w.PageTags(4, "B", 3), g4)));
            using (var file = new TiffFile(path))
            {
                Assert.True(file.ReadFile());
                Assert.Equal(!bigEndian, file.Header.LittleEndian);
                Assert.Equal(2, file.IFDs.Count);
                var ifd = (TiffIFD)file.IFDs[1];
                Assert.Equal("4 - Group 4", ifd.Compression);
                // StripCount is compared with the strip's byte length, the value Writer put in
                // STRIPBYTECOUNTS.
                Assert.Equal(g4.Length, ifd.StripCount);
                var tags = ifd.TiffTagsArray.Cast<SolneRo.Tiff.TiffTag>().ToDictionary(t => t.StrTagName);
                Assert.Equal("3 - SHORT", tags["Orientation"].StrDataType);
                Assert.Equal(3, tags["Orientation"].DataValueOffset);
                // The 200/1 resolution and the description with its closing NUL are both stored
                // after the directory, so these checks exercise offset values in each byte order.
                Assert.Equal("200 / 1", tags["X resolution"].StrDataAtOffset);
                Assert.Equal("<Image Side=\"B\"/>\0", tags["Image description"].StrDataAtOffset);
                Assert.Equal("40 (0x28)", tags["Image width (pixels/scanline)"].StrDataValueOffset);
            }
            // A file that is not a TIFF is refused.
            File.WriteAllBytes(path, new byte[16]);
            using (var file = new TiffFile(path)) Assert.False(file.ReadFile());
            File.Delete(path);
        }
    }

    [Fact]
    public void ImageFormatHelperParsesNamesIgnoringCase()
    {
        Assert.Equal(ItemColorDepth.Grayscale, ImageFormatHelper.GetItemColorDepth("grayscale"));
        Assert.Equal(SolneRoFormat.Png, ImageFormatHelper.GetSolneRoFormat("PNG"));
        Assert.Equal(ImageFormat.Jpeg, ImageFormatHelper.GetImageFormat("jpeg"));
        Assert.Null(ImageFormatHelper.GetImageFormat(SolneRoFormat.Native));
        // Bmp | Gif sets two flags at once, which GetImageFormat rejects as out of range, while an
        // unknown name throws ArgumentException instead.
        Assert.Throws<ArgumentOutOfRangeException>(() => ImageFormatHelper.GetImageFormat(SolneRoFormat.Bmp | SolneRoFormat.Gif));
        Assert.Throws<ArgumentException>(() => ImageFormatHelper.GetSolneRoFormat("pdf"));
    }

    [Fact]
    public void SSRSTicketExpiresAfterItsExpiration()
    {
        var ticket = new SSRSTicket("Bank", DateTime.Today, DateTime.Today, "Deposits", new Dictionary<string, string> { { "Branch", "1" } });
        Assert.False(ticket.Expired);
        Assert.Equal("1", ticket.Properties["Branch"]);
        // Moving Expiration a second into the past turns Expired true.
        ticket.Expiration = DateTime.Now.AddSeconds(-1);
        Assert.True(ticket.Expired);
    }
}
