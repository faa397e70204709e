using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;


namespace Syrinex.Direct.Imaging
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public sealed class ImageUtility
    {
        /// <summary>
        /// Lazily cached TIFF encoder; it is set without a lock, but every thread finds the same
        /// codec.
        /// </summary>
        private static System.Drawing.Imaging.ImageCodecInfo _imageTiff;

        private ImageUtility()
        {
        }

        public static ImageCodecInfo GetEncoderInfo(string mimeType)
        {
            ImageCodecInfo[] encoders = ImageCodecInfo.GetImageEncoders();

            foreach (ImageCodecInfo codec in encoders)
            {
                if (codec.MimeType == mimeType)
                {
                    return codec;
                }
            }

            return null;
        }
        
        public static void SaveG4Tiff(Bitmap bm1bpp, string fileName)
        {
            using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                SaveG4Tiff(bm1bpp, stream);
            }
        }

        public static void SaveG4Tiff(Bitmap bm1bpp, Stream outputStream)
        {
            using (EncoderParameters ep = new EncoderParameters(1))
            {
                ep.Param[0] = new EncoderParameter(Encoder.Compression, (long)EncoderValue.CompressionCCITT4);

                if (_imageTiff == null)
                {
                    _imageTiff = GetEncoderInfo("image/tiff");
                }

                // Any resolution other than 200 or 240 dpi is reset to 200, which changes the
                // caller's bitmap as well.
                if (bm1bpp.HorizontalResolution != 200 && bm1bpp.HorizontalResolution != 240)
                {
                    bm1bpp.SetResolution(200, 200);
                }

                bm1bpp.Save(outputStream, _imageTiff, ep);
            }
        }

        public static Bitmap ToBitonal(Bitmap img)
        {
            return ToBitonal(img, 0.5f);
        }

        /// <summary>
        /// Convert the specified color image to 1-bit bitonal image (using brightness as 
        /// black and white borderline). Any pixel with brigtness below specified value
        /// becomes black, colored images will get colors converted to black.        
        /// </summary>
        /// <param name="img">Source image.</param>
        /// <param name="brightnessThreshold">Brigtness threshold for black and white.</param>        
        /// <returns>
        /// Returns new bitmap image, which represents the conversion of source images into
        /// bitonal format.
        /// </returns>
        public static Bitmap ToBitonal(Bitmap img, float brightnessThreshold)
        {
            // create new bitonal image with the same size as source image
            Bitmap tmp = new Bitmap(img.Width, img.Height, PixelFormat.Format1bppIndexed);
            // lock the whole new image for writing           
            BitmapData bmd = tmp.LockBits(new Rectangle(0, 0, tmp.Width, tmp.Height), ImageLockMode.ReadWrite, PixelFormat.Format1bppIndexed);

            // do the conversion
            for (int y = 0; y < img.Height; y++)
            {
                // GetPixel is called once per pixel, so the cost grows with width × height, e.g.
                // 4,000,000 calls for 2000×2000.
                for (int x = 0; x < img.Width; x++)
                {
                    // get current pixel's brightness                    
                    if (img.GetPixel(x, y).GetBrightness() > brightnessThreshold)
                    {
                        // set bit
                        SetBitonalPixel(x, y, bmd, true);
                    }
                }
            }

            // unlock the image
            tmp.UnlockBits(bmd);

            return tmp;
        }

        public static Bitmap ToBitonal(Image image)
        {
            using (Bitmap img = new Bitmap(image))
            {
                return ToBitonal(img);
            }
        }

        public static Bitmap ToBitonal(Image image, float brightnessThreshold)
        {
            using (Bitmap img = new Bitmap(image))
            {
                return ToBitonal(img, brightnessThreshold);
            }
        }


        /// <summary>
        /// Returns null for a null image. The canvas is twice the rotated extent, e.g. a 100×50
        /// image at 90° gives a 100×200 canvas.
        /// </summary>
        internal static Image Rotate(Image image, int degrees)
        {
            if (image == null)
            {
                return null;
            }

            // Degrees to radians: 90 × 2π/360 = π/2.
            double radians = ((double)degrees) * (2 * Math.PI / 360);
            Point[] orientationPoints = LocateCorners(image.Size, radians);
            int yOffset = Math.Max(Math.Abs(orientationPoints[2].Y - orientationPoints[0].Y), Math.Abs(orientationPoints[3].Y - orientationPoints[1].Y));
            int xOffset = Math.Max(Math.Abs(orientationPoints[2].X - orientationPoints[0].X), Math.Abs(orientationPoints[3].X - orientationPoints[1].X));

            Point offSet = new Point();
            offSet.X = -1 * Math.Min(Math.Min(orientationPoints[0].X, orientationPoints[1].X), Math.Min(orientationPoints[2].X, orientationPoints[3].X));
            offSet.Y = -1 * Math.Min(Math.Min(orientationPoints[0].Y, orientationPoints[1].Y), Math.Min(orientationPoints[2].Y, orientationPoints[3].Y));


            Bitmap rotBitmap = new Bitmap(xOffset * 2, yOffset * 2);

            using (Graphics g = Graphics.FromImage(rotBitmap))
            {
                using (Matrix m = new Matrix())
                {
                    m.Translate(offSet.X, offSet.Y);
                    m.Rotate(degrees);
                    g.Transform = m;
                }
                g.DrawImage(image, 0, 0, image.Width, image.Height);
            }
            return rotBitmap;

        }

        /// <summary>
        /// Corners in order: origin, then the top-right, bottom-right and bottom-left corners
        /// turned by radians around the origin, each truncated to int.
        /// </summary>
        private static Point[] LocateCorners(Size size, double radians)
        {
            Point[] orientationPoints = new Point[4];
            double radiansRightAngle = Math.PI / 2;

            orientationPoints[0] = new Point(0, 0);
            orientationPoints[1] = new Point((int)(size.Width * Math.Cos(radians)),
                                    (int)(size.Width * Math.Sin(radians)));
            orientationPoints[2] = new Point((int)(size.Width * Math.Cos(radians) - size.Height * Math.Cos(radiansRightAngle - radians)),
                                    (int)(size.Width * Math.Sin(radians) + size.Height * Math.Cos(radians)));
            orientationPoints[3] = new Point((int)(-size.Height * Math.Cos(radiansRightAngle - radians)),
                                    (int)(size.Height * Math.Sin(radiansRightAngle - radians)));

            return orientationPoints;
        }


        /// <summary>
        /// Set bitonal pixel at the specified coordinates.        
        /// </summary>
        /// <param name="x">X-coordinates.</param>
        /// <param name="y">Y-coordinates.</param>
        /// <param name="bmd">Image d to work with.</param>
        /// <param name="pixel">Pixel value to set.</param>
        private static unsafe void SetBitonalPixel(int x, int y, BitmapData bmd, bool pixel)
        {
            byte* ptr = (byte*)bmd.Scan0.ToPointer();

            // calculate byte index
            int i = y * bmd.Stride + (x >> 3);
            // create bit mask
            byte mask = (byte)(0x80 >> (x & 0x7));

            if (pixel)
            {
                ptr[i] |= mask;
            }
            else
            {
                ptr[i] &= (byte)(mask ^ 0xFF);
            }
        }

        /// <summary>
        /// Locks the bitmap as 24bpp, which gives nOffset = stride - width×3. Each pixel's three
        /// bytes are replaced by their mean.
        /// </summary>
        public static unsafe bool ToBitonalUnsafe(Bitmap b)
        {
            // GDI+ still lies to us - the return format is BGR, NOT RGB.
            BitmapData bmData = b.LockBits(new Rectangle(0, 0, b.Width, b.Height), ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);

            int stride = bmData.Stride;
            IntPtr Scan0 = bmData.Scan0;

            unsafe
            {
                byte* p = (byte*)(void*)Scan0;

                int nOffset = stride - b.Width * 3;
                int nWidth = b.Width * 3;

                for (int y = 0; y < b.Height; ++y)
                {
                    for (int x = 0; x < nWidth; x += 3)
                    {
                        p[0] = p[1] = p[2] = (byte)((p[0] + p[1] + p[2]) / 3);

                        p += 3;
                    }
                    p += nOffset;
                }
            }

            b.UnlockBits(bmData);

            return true;
        }
    }
}
