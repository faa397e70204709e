/*
 * Tests the image helpers on plain cheque-sized bitmaps. It covers bitonal conversion and G4 TIFF
 * saving, payee endorsement drawn on a copy, where the teller stamp is placed, and BOFD
 * endorsement written into back image files on disk. Cheque makes the blank images and DarkPixels
 * counts dark pixels in a region. Every drawing check is a count of dark pixels inside or outside
 * a chosen rectangle.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Syrinex.Direct.Imaging;
using Syrinex.Direct.Utility;
using Xunit;

namespace Syrinex.Direct.Tests
{
    public class ImageProcessingTests
    {
        /// <summary>
        /// Gives a 1200×550 bitmap at 200 dpi (6 by 2.75 inches) filled with one colour, so any
        /// dark pixel later on was drawn by the code under test.
        /// </summary>
        private static Bitmap Cheque(Color color)
        {
            var bitmap = new Bitmap(1200, 550);
            bitmap.SetResolution(200, 200);
            using (Graphics g = Graphics.FromImage(bitmap))
                g.Clear(color);
            return bitmap;
        }

        /// <summary>
        /// Counts pixels whose HSL brightness is below 0.5. Right and Bottom are exclusive, so a
        /// 100×50 rectangle that is fully black counts 5000.
        /// </summary>
        private static int DarkPixels(Bitmap image, Rectangle area)
        {
            int dark = 0;
            for (int x = area.Left; x < area.Right; x++)
                for (int y = area.Top; y < area.Bottom; y++)
                    if (image.GetPixel(x, y).GetBrightness() < 0.5f)
                        dark++;
            return dark;
        }

        [Fact]
        public void BitonalConversionAndTiffSaving()
        {
            using (Bitmap grey = Cheque(Color.FromArgb(40, 40, 40)))
            using (Bitmap bitonal = ImageUtility.ToBitonal(grey))
            {
                // Grey 40 has brightness about 0.16 and must turn black. Grey 200 has brightness
                // about 0.78 and must turn white, so the bitonal threshold lies between the two.
                Assert.Equal(PixelFormat.Format1bppIndexed, bitonal.PixelFormat);
                Assert.Equal(Color.Black.ToArgb(), bitonal.GetPixel(10, 10).ToArgb());
                Assert.Equal(Color.White.ToArgb(), ImageUtility.ToBitonal(Cheque(Color.FromArgb(200, 200, 200))).GetPixel(10, 10).ToArgb());

                // libgdiplus writes no 1bpp TIFF, so the TIFF path is checked with the grey image.
                grey.SetResolution(96, 96);
                // The TIFF is written to memory and its bytes are copied into a new stream. The
                // Bitmap reads from position 0 and keeps that stream for its lifetime.
                var tiff = new MemoryStream();
                ImageUtility.SaveG4Tiff(grey, tiff);
                using (var saved = new Bitmap(new MemoryStream(tiff.ToArray())))
                {
                    Assert.Equal(ImageFormat.Tiff.Guid, saved.RawFormat.Guid);
                    Assert.Equal(new Size(1200, 550), saved.Size);
                }
                // The resolution was set to 96 just before saving, so this asserts that SaveG4Tiff
                // leaves the source bitmap at 200 dpi.
                Assert.Equal(200f, grey.HorizontalResolution);
            }
        }

        [Fact]
        public void PayeeEndorsementDrawsOnACopy()
        {
            using (Bitmap back = Cheque(Color.White))
            using (var endorsed = (Bitmap)PayeeEndorsement.Endorse(back, "FOR DEPOSIT ONLY", "ACME CORP", "ACCT 1234", "", "Arial", "12"))
            {
                // The endorsed copy has the same size and contains dark text, while the input
                // stays all white, so Endorse does not draw on its argument.
                Assert.Equal(back.Size, endorsed.Size);
                Assert.NotEqual(0, DarkPixels(endorsed, new Rectangle(0, 0, endorsed.Width, endorsed.Height)));
                Assert.Equal(0, DarkPixels(back, new Rectangle(0, 0, back.Width, back.Height)));
            }
            // Marks already on the back image must survive: all 5000 pixels of the 100×50 black
            // block are still dark in the copy made by the one-argument overload.
            using (Bitmap back = Cheque(Color.White))
            {
                var mark = new Rectangle(20, 20, 100, 50);
                using (Graphics g = Graphics.FromImage(back))
                    g.FillRectangle(Brushes.Black, mark);
                using (var endorsed = (Bitmap)PayeeEndorsement.Endorse(back))
                    Assert.Equal(mark.Width * mark.Height, DarkPixels(endorsed, mark));
            }
        }

        [Fact]
        public void TellerStampIsAnchoredAtTheRightEdge()
        {
            using (Bitmap front = Cheque(Color.White))
            using (Bitmap stamped = VirtualTellerStamp.ApplyStamp(front, "$12.34", "First Bank", "Springfield", "IL", "123456789", "12/14/2026", "7"))
            {
                // The right half (x 600 to 1199) must hold dark pixels and the left quarter (x 0
                // to 299) none, so the stamp sits toward the right edge.
                Assert.NotEqual(0, DarkPixels(stamped, new Rectangle(stamped.Width / 2, 0, stamped.Width / 2, stamped.Height)));
                Assert.Equal(0, DarkPixels(stamped, new Rectangle(0, 0, stamped.Width / 4, stamped.Height)));
            }
        }
    
        [Fact]
        public void BofdEndorsementIsStampedIntoTheBackImageFiles()
        {
            // The path ends with a separator, so file names can be appended with + both here and
            // in the paths Endorse is given.
            string data = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(data);
            try
            {
                using (Bitmap back = Cheque(Color.White))
                    back.Save(data + "back.bmp", ImageFormat.Bmp);
                // Both conversions are expected to return 0. They produce the bitonal TIFF and the
                // greyscale JPEG that the item names as its back images.
                Assert.Equal(0, Syrinex.Imaging.ImageUtility.BitmapToBitonal(data + "back.bmp", data + "back.tif"));
                Assert.Equal(0, Syrinex.Imaging.ImageUtility.BitmapToGrayScale(data + "back.bmp", data + "back.jpg"));
                var item = new Syrinex.Capture.XCaptureItem { DocId = Guid.NewGuid() };
                item.BackImage1.FileName = "back.tif";
                item.BackImage2.FileName = "back.jpg";
                // The stamp is a white cheque-sized image with one black bar at (100,100)
                // measuring 300×60.
                using (Bitmap stamp = Cheque(Color.White))
                {
                    using (Graphics g = Graphics.FromImage(stamp))
                        g.FillRectangle(Brushes.Black, 100, 100, 300, 60);
                    BOFDEndorsement.Endorse(data, item, stamp);
                }

                foreach (string file in new[] { "back.tif", "back.jpg" })
                    using (var endorsed = new Bitmap(data + file))
                    {
                        // Each back file must be dark where the bar was and blank at (600,300) to
                        // (900,500), so the stamp is laid over the file at the same coordinates.
                        Assert.NotEqual(0, DarkPixels(endorsed, new Rectangle(100, 100, 300, 60)));
                        Assert.Equal(0, DarkPixels(endorsed, new Rectangle(600, 300, 300, 200)));
                    }
                // After endorsement the folder still holds exactly these three names, so both back
                // files were rewritten in place and no other files were left.
                Assert.Equal(new[] { "back.bmp", "back.jpg", "back.tif" }, Array.ConvertAll(Directory.GetFiles(data), Path.GetFileName).OrderBy(f => f));
            }
            finally
            {
                // The recursive delete removes the folder and everything in it, whether the test
                // passed or failed.
                Directory.Delete(data, true);
            }
        }
    }
}
