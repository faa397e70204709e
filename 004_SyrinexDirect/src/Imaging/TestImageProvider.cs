/*
 * Maps each of the four image types to a fixed test file name in a static table, and returns null
 * from GetFileName for every type and item.
 */
using System.Collections;
using System.Drawing.Imaging;


namespace Syrinex.Direct.Imaging
{
    /// <summary>
    /// Summary description for TestImageProvider.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class TestImageProvider : ImageFileProviderBase
    {
        /// <summary>
        /// Created on the first read of ImageTable and then shared by all instances.
        /// </summary>
        private static Hashtable _imageTable;

        private static Hashtable ImageTable
        {
            get
            {
                if (_imageTable == null)
                {
                    _imageTable = new Hashtable();
                    InitImageTable(_imageTable);
                }

                return _imageTable;
            }
        }

        public TestImageProvider()
        {
        }

        private static void InitImageTable(Hashtable table)
        {
            table[ImageType.BackBitonal] = "TestBB.tif";
            table[ImageType.BackGrayscale] = "TestBG.jpg";
            table[ImageType.FrontBitonal] = "TestFB.tif";
            table[ImageType.FrontGrayscale] = "TestFG.jpg";
        }

        /// <summary>
        /// Returns null whatever the type or item.
        /// </summary>
        public override string GetFileName(
            ImageType type,
            CaptureItemBase item)
        {
            return null;
        }

    }
}
