/*
 * Converts device capture items into PhysicalItems with XCaptureItemConverter.CreateNewItem, where
 * the item's image files sit in a data folder. ImageFileProviderBase.DefaultDirectory is static
 * and decides where the images are stored, so each test sets it to its own temp root first. The
 * tests check field mapping and that images move into the store, swapping front and back, and that
 * protected item images are encrypted on disk.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Syrinex.Capture;
using Syrinex.Direct;
using Syrinex.Direct.Imaging;
using Syrinex.Direct.Utility;
using Xunit;

namespace Syrinex.Direct.Tests
{
    public class XCaptureItemConverterTests
    {
        [Fact]
        public void DeviceItemBecomesPhysicalItemWithStoredImages()
        {
            string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            string data = Path.Combine(root, "data") + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(data);
            Directory.CreateDirectory(Path.Combine(root, "images"));
            try
            {
                // This value is static, so it lasts beyond this test, and it must be set before
                // conversion because the images are stored under it.
                ImageFileProviderBase.DefaultDirectory = Path.Combine(root, "images");
                // The bytes are not real images. The converter must move them unchanged, since the
                // test later compares them byte for byte.
                byte[] front = { 1, 2, 3 }, back = { 4, 5 };
                File.WriteAllBytes(Path.Combine(data, "front.tif"), front);
                File.WriteAllBytes(Path.Combine(data, "back.tif"), back);
                // With IQA1 set to 0x100, the test expects the first IQA result to fail.
                var xItem = new XCaptureItem { DocId = Guid.NewGuid(), IQA1 = 0x100 };
                xItem.FrontImage1.FileName = "front.tif";
                xItem.BackImage1.FileName = "back.tif";
                xItem.CaptureItemData.MICR = "T123456789T 4567U";
                xItem.CaptureItemData.DBCR = XCaptureItemData.DebitCredit.Debit;
                // The amount "1234" is read in minor units and becomes 12.34.
                xItem.CaptureItemData.CaptureItemFields = new[] { new XCaptureItemField("Amount", "1234") };
                var run = new CaptureRun { ProcessingDate = new DateTime(2026, 12, 14) };

                PhysicalItem item = XCaptureItemConverter.CreateNewItem(xItem, data, run);

                Assert.Equal(xItem.DocId, item.Id);
                Assert.Equal(AmountType.Debit, item.AmountType);
                Assert.Equal(12.34, item.Amount.Value);
                Assert.Equal("T123456789T 4567U", item.RawMicr);
                Assert.False(item.Analysis.IqaResults.Passed1);
                Assert.Equal(front, item.GetImageBytes(ImageType.FrontBitonal));
                // The front file is gone from the data folder, so conversion moves the images
                // rather than copying them.
                Assert.False(File.Exists(Path.Combine(data, "front.tif")));

                // Without the run, the searching provider finds the images by the item id.
                Assert.Equal(back, new SearchingImageProvider().GetImageBytes(ImageType.BackBitonal, item));
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void SwappedSidesAreBothKept()
        {
            string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            string data = Path.Combine(root, "data") + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(data);
            try
            {
                ImageFileProviderBase.DefaultDirectory = root;
                // The front is solid black and the back solid white, so the pixel checks can tell
                // which side ended up where.
                foreach (var side in new[] { Tuple.Create("front.tif", Color.Black), Tuple.Create("back.tif", Color.White) })
                    using (var bitmap = new Bitmap(40, 20))
                    {
                        using (Graphics g = Graphics.FromImage(bitmap))
                            g.Clear(side.Item2);
                        bitmap.Save(data + side.Item1, ImageFormat.Tiff);
                    }
                var xItem = new XCaptureItem { DocId = Guid.NewGuid() };
                xItem.FrontImage1.FileName = "front.tif";
                xItem.BackImage1.FileName = "back.tif";
                // With the switch flag on the front image, the item's front comes out white (the
                // old back) and its back black, checked at the centre pixel (20,10).
                xItem.FrontImage1.Rotation = (int)DreamRotation.SwitchFrontBack;

                PhysicalItem item = XCaptureItemConverter.CreateNewItem(xItem, data, new CaptureRun());

                using (var front = new Bitmap(new MemoryStream(item.GetImageBytes(ImageType.FrontBitonal))))
                using (var back = new Bitmap(new MemoryStream(item.GetImageBytes(ImageType.BackBitonal))))
                {
                    Assert.True(front.GetPixel(20, 10).GetBrightness() > 0.5f);
                    Assert.True(back.GetPixel(20, 10).GetBrightness() < 0.5f);
                }
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void ProtectedItemImagesAreEncryptedOnDisk()
        {
            string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            try
            {
                ImageFileProviderBase.DefaultDirectory = root;
                var provider = new LocalFileImageProvider(Guid.NewGuid(), DateTime.Today);
                var item = new PhysicalItem { EnableDataProtection = true, DataProtectionEntropy = "merchant-9", ImageProvider = provider };
                // Five arbitrary bytes are written as the front greyscale image.
                byte[] image = { 73, 73, 42, 0, 8 };
                provider.WriteBytes(image, item, ImageType.FrontGrayscale);

                // The file on disk differs from what was written, yet reading through the item
                // returns the original bytes, so the provider decrypts using the item's entropy.
                Assert.NotEqual(image, File.ReadAllBytes(provider.GetPath(ImageType.FrontGrayscale, item)));
                Assert.Equal(image, item.GetImageBytes(ImageType.FrontGrayscale));
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }
    }
}
