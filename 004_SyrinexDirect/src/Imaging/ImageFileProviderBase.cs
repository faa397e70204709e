/*
 * Stores each capture item's four images (front and back, bitonal and grayscale) as files under a
 * base directory. Subclasses choose the relative file name through GetFileName. GetPath and
 * WriteImageFile both join BaseDirectory, which falls back to the static DefaultDirectory, with
 * that name. Files can be encrypted in place: writes and re-orientations encrypt when the item
 * enables data protection. Reads attempt decryption whenever the item has entropy and fall back to
 * the raw bytes if decryption yields null. UpdateImages swaps front and back files, then rotates
 * or flips each image.
 */
using System;
using System.IO;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;

using Syrinex.EvvaDex.Extensions;

using Syrinex.Direct.Utility;

namespace Syrinex.Direct.Imaging
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class ImageFileProviderBase : IImageProvider
    {        
        /// <summary>
        /// Shared by every provider instance that has no BaseDirectory of its own.
        /// </summary>
        private static string _defaultDirectory = string.Empty;

        private string _baseDirectory = string.Empty;
        /// <summary>
        /// These are file extensions. Bitonal types use BitonalFormat and every other type uses
        /// GrayscaleFormat.
        /// </summary>
        private string _grayscaleFormat = "jpg";
        private string _bitonalFormat = "tif";

        public string GrayscaleFormat
        {
            get { return _grayscaleFormat; }
            set { _grayscaleFormat = value; }
        }
        
        public string BitonalFormat
        {
            get { return _bitonalFormat; }
            set { _bitonalFormat = value; }
        }

        public ImageFileProviderBase()
        {                        
        }

        /// <summary>
        /// The setter validates the value with ThrowIfNotValidFolderPath and then requires the
        /// folder to exist, so the default can only be an existing directory.
        /// </summary>
        public static string DefaultDirectory
        {
            get { return _defaultDirectory; }
            set
            {
                if (!Directory.Exists(value.ThrowIfNotValidFolderPath()))
                {
                    throw new ArgumentException(string.Format("Invalid directory specified: '{0}'", value), "value");
                }

                _defaultDirectory = value.ThrowIfNotValidFolderPath();;
            }
        }

        /// <summary>
        /// An empty own value falls back to DefaultDirectory. Otherwise the own value is validated
        /// with ThrowIfNotValidFolderPath on every read, but it is not required to exist.
        /// </summary>
        public string BaseDirectory
        {
            get
            {
                if (_baseDirectory == string.Empty)
                {
                    return DefaultDirectory;
                }

                return _baseDirectory.ThrowIfNotValidFolderPath();;
            }
            set { _baseDirectory = value; }
        }

        /// <summary>
        /// Swaps two files through a temporary name so neither is overwritten. For example, with
        /// paths F and B: F moves to F_Temporary, then B moves to F, then F_Temporary moves to B.
        /// Nothing moves unless both files exist.
        /// </summary>
        private void RenameImageType(CaptureItemBase item, ImageType fromImageType, ImageType toImageType)
        {
            string fromImagePath = GetPath(fromImageType, item);
            string toImagePath = GetPath(toImageType, item);

            if (File.Exists(fromImagePath) && File.Exists(toImagePath))
            {
                string tempPath = fromImagePath + "_Temporary";
                File.Move(fromImagePath, tempPath);
                File.Move(toImagePath, fromImagePath);
                File.Move(tempPath, toImagePath);
            }
        }

        /// <summary>
        /// Rotates or flips one image and writes it back to its own path. The bytes come from
        /// item.GetImageBytes, so a type with no bytes is skipped. A 1bpp result is re-encoded as
        /// G4 TIFF. Any other result goes through a temporary .bmp beside the target, which
        /// Syrinex.Imaging.ImageUtility converts to grayscale, and the .bmp is then deleted.
        /// </summary>
        private void UpdateImageOrientation(CaptureItemBase item, ImageType type, RotateFlipType rotateFlipType)
        {
            if (item.GetImageBytes(type) == null) return;

            using (MemoryStream ms = new MemoryStream())
            {
                ms.Write(item.GetImageBytes(type), 0, item.GetImageBytes(type).Length);
                // Rewound so the Bitmap decodes from the start. The stream stays open for the
                // bitmap's whole lifetime, as GDI+ requires.
                ms.Position = 0;
                
                using (Bitmap img = new Bitmap(ms))
                {
                    img.RotateFlip(rotateFlipType);
                    if (img.PixelFormat == PixelFormat.Format1bppIndexed)
                    {
                        ImageUtility.SaveG4Tiff(img, GetPath(type, item));
                    }
                    else
                    {
                        // A GUID name gives a temporary file that cannot clash with existing files
                        // in the target folder.
                        string tempPath = Path.Combine(Path.GetDirectoryName(GetPath(type, item)), Guid.NewGuid() + ".bmp");
                        
                        img.Save(tempPath);
                        Syrinex.Imaging.ImageUtility.BitmapToGrayScale(tempPath, GetPath(type, item));

                        if (File.Exists(tempPath))
                        {
                            File.Delete(tempPath);
                        }
                    }

                    // Encrypts the newly written file in place, the same way WriteImageFile does.
                    if (item.EnableDataProtection)
                    {
                        MerchantDataProtection protection = new MerchantDataProtection(item.DataProtectionEntropy);
                        protection.EncryptFile(GetPath(type, item));
                    }
                }
            }
        }

        /// <summary>
        /// Builds a relative path. The pathInfo elements are joined as folders, then the file name
        /// is the item id, the suffix for type from fileAppendTable, '.', and the extension. For
        /// example, FrontBitonal with suffix "f" gives "&lt;id&gt;f.tif" under the joined folders.
        /// If the table has no entry for type, its null value makes ToString throw
        /// NullReferenceException.
        /// </summary>
        protected string AppendPathAndFileName(
            ImageType type, 
            Guid itemId, 
            Hashtable fileAppendTable, 
            params string[] pathInfo)
        {

            string fileExtension;
            if (type == ImageType.BackBitonal || type == ImageType.FrontBitonal)
            {
                fileExtension = this.BitonalFormat;
            }
            else
            {
                fileExtension = this.GrayscaleFormat;
            }
            
            string directoryName = string.Empty;
            if (pathInfo != null && pathInfo.Length > 0)
            {
                // Starting from an empty string means the first Path.Combine returns the first
                // element unchanged.
                foreach(object pathElement in pathInfo)
                {
                    directoryName = Path.Combine(directoryName, pathElement.ToString());
                }
            }

            directoryName = Path.Combine(directoryName, 
                string.Format("{0}{1}.{2}", itemId.ToString(), fileAppendTable[type].ToString(), fileExtension));

            return directoryName;
        }

        /// <summary>
        /// A null item returns false instead of throwing.
        /// </summary>
        public bool FileExists(ImageType type, CaptureItemBase item)
        {
            if (item == null)
            {
                return false;
            }
            return File.Exists(GetPath(type, item));
        }

        /// <summary>
        /// If GetFileName returns an absolute path, Path.Combine returns that path and
        /// BaseDirectory is ignored.
        /// </summary>
        public string GetPath(
            ImageType type, 
            CaptureItemBase item)
        {            
            string baseDirectory = BaseDirectory;

            string newPath = Path.Combine(baseDirectory, GetFileName(type, item));
            return newPath;
        }

        public abstract string GetFileName(
            ImageType type, 
            CaptureItemBase item);

        /// <summary>
        /// Returns null when the file is missing. When the item's entropy is non-empty it first
        /// tries MerchantDataProtection.DecryptFile. A null result falls back to reading the raw
        /// bytes, so plain files still load. Decryption depends on the entropy, not on
        /// EnableDataProtection.
        /// </summary>
        private byte[] ReadImageBytes(
            CaptureItemBase item,
            ImageType type)
        {
            byte[] data = null;

            string imagePath = GetPath(type, item);

            if (File.Exists(imagePath))
            {
                if (item.DataProtectionEntropy != string.Empty)
                {
                    DataProtection protection = new MerchantDataProtection(item.DataProtectionEntropy.ToString());
                    data = protection.DecryptFile(imagePath);
                }

                if (data == null)
                {
                    FileInfo fi = new FileInfo(imagePath);
                    FileStream stream = fi.OpenRead();
                    data = new byte[stream.Length];
                    stream.Read(data, 0, data.Length);
                    stream.Close();
                }
            }

            return data;
        }

        /// <summary>
        /// The swap runs before the rotation, so the rotation applies to the images at their new
        /// sides. RotateNoneFlipNone skips all re-encoding. The method always returns true.
        /// </summary>
        public bool UpdateImages(bool switchFrontBack, System.Drawing.RotateFlipType rotateFlipType, CaptureItemBase item)
        {                       
            if (switchFrontBack)
            {
                RenameImageType(item, ImageType.FrontBitonal, ImageType.BackBitonal);
                RenameImageType(item, ImageType.FrontGrayscale, ImageType.BackGrayscale);
            }
                       
            if (rotateFlipType != System.Drawing.RotateFlipType.RotateNoneFlipNone)
            {
                UpdateImageOrientation(item, ImageType.FrontBitonal, rotateFlipType);
                UpdateImageOrientation(item, ImageType.BackBitonal, rotateFlipType);
                UpdateImageOrientation(item, ImageType.FrontGrayscale, rotateFlipType);
                UpdateImageOrientation(item, ImageType.BackGrayscale, rotateFlipType);
            }

            return true;
        }

        public virtual byte[] GetImageBytes(ImageType type, CaptureItemBase item)
        {
            return ReadImageBytes(item, type);
        }

        /// <summary>
        /// Loads straight from the path without the decryption ReadImageBytes applies. Any failure
        /// returns null. Image.FromFile keeps the file locked until the returned image is disposed.
        /// </summary>
        public virtual System.Drawing.Image GetImage(ImageType type, CaptureItemBase item)
        {
            try
            {
                return Image.FromFile(GetPath(type, item));
            }
            catch
            {

            }
            return null;      
        }

        /// <summary>
        /// Moves, not copies, filePath into the item's slot. It creates the folder if needed and
        /// deletes any file already there. A source already at the destination is left alone. No
        /// encryption is applied to the moved file.
        /// </summary>
        public void AttachImageFile(ImageType type, CaptureItemBase item, string filePath)
        {
            string destinationPath = GetPath(type, item);

            if (filePath != destinationPath)
            {
                string directory = Path.GetDirectoryName(destinationPath);

                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }

                if (File.Exists(destinationPath))
                {
                    File.Delete(destinationPath);
                }

                File.Move(filePath, destinationPath);
            }
        }

        /// <summary>
        /// Writes under BaseDirectory, the same location that reads use. Null data writes nothing.
        /// </summary>
        protected void WriteImageFile(byte[] imageData, CaptureItemBase item, ImageType type)
        {
            if (imageData == null)
            {
                return;
            }
           
            string fileName = Path.Combine(BaseDirectory, GetFileName(type, item));

            string directory = Path.GetDirectoryName(fileName);

            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);

            }
            
            FileInfo fi = new FileInfo(fileName);

            // FileMode.Create truncates an existing file, so a shorter image leaves no trailing
            // bytes.
            using (FileStream fs = fi.Open(FileMode.Create))
            {
                fs.Write(imageData, 0, imageData.Length);
            }
           
            // Encryption here is decided by EnableDataProtection, while ReadImageBytes decrypts
            // whenever the entropy is non-empty.
            if (item.EnableDataProtection)
            {
                string authKey = item.DataProtectionEntropy;
                MerchantDataProtection protection = new MerchantDataProtection(authKey);

                protection.EncryptFile(fileName);
            }
        }
    }
}
