using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.IO;
using BitMiracle.LibTiff.Classic;
using System.Runtime.InteropServices;

namespace Syrinex.Imaging
{
/// <summary>
/// Static-only helper class; the private constructor prevents instances.
/// </summary>
[ComVisible(false)]
	public sealed class ImageUtility
	{
		#region Private Fields

		/// <summary>
		/// Cached TIFF encoder, looked up on first use by SaveG4Tiff and reused after that.
		/// </summary>
		static ImageCodecInfo _imageTiff;

		#endregion

		#region External Methods
            [DllImport("ImagingUtility.dll", CallingConvention = CallingConvention.StdCall)]
            public static extern int ConvertBitmapToGrayscale(string bitmapPath, string jpegPath);

            [DllImport("ImagingUtility.dll", CallingConvention = CallingConvention.StdCall)]
            public static extern int ConvertBitmapToBitonal(string bitmapPath, string bitonalPath);

            [DllImport("ImagingUtility.dll", CallingConvention = CallingConvention.StdCall)]
            public static extern int ImageOverlay(string tiffPath, string jpegPath, string endorsementImagePath);

		#endregion

		#region Constructors

		private ImageUtility()
		{
			//Nothing to do
		}
		#endregion Constructors


        //http://support.microsoft.com/kb/319061
        public static ImageCodecInfo GetEncoderInfo(string mimeType)
		{
			// Returns the first GDI+ encoder whose MIME type matches exactly, or null when none
			// does.
			ImageCodecInfo[] encoders = ImageCodecInfo.GetImageEncoders();
			foreach (ImageCodecInfo encoder in encoders)
				if (encoder.MimeType == mimeType)
					return encoder;
			return null;
		}

		/// <summary>
		/// Creates or overwrites the file, then writes the image as CCITT Group 4 TIFF. The stream
		/// is closed even if encoding throws.
		/// </summary>
		public static void SaveG4Tiff(System.Drawing.Bitmap bm1bpp, string fileName)
		{
			using(FileStream stm = new FileStream(fileName, FileMode.Create, FileAccess.Write))
			{
				SaveG4Tiff(bm1bpp, stm);
			}
		}

		public static void SaveG4Tiff(System.Drawing.Bitmap bm1bpp, Stream outputStream)
		{
			///http://stackoverflow.com/questions/3564138/getting-tiff-files-to-save-in-cciti-g4-format-in-ms-visual-studio
			EncoderParameters tiffParams = new EncoderParameters(1);

			// Group 4 compression only accepts 1bpp images, so callers should pass a bitonal
			// bitmap.
			long tiffG4 = (long)EncoderValue.CompressionCCITT4;

			tiffParams.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Compression, tiffG4);

			//Find TIFF codec in list
			if (_imageTiff == null)
			{
				_imageTiff = GetEncoderInfo("image/tiff");
			}

			//Save file with compression parameters, as per link above.
            if (bm1bpp.HorizontalResolution != 200 && bm1bpp.HorizontalResolution != 240)
            {
                bm1bpp.SetResolution(200, 200);
            }
            bm1bpp.Save(outputStream, _imageTiff, tiffParams);
		}

		/// <summary>
		/// Convert a color bitmap to bitonal
		/// source: http://forum.codecall.net/topic/76345-convert-color-image-to-black-and-white/
		/// </summary>
		/// <param name="img">The color bitmap to convert to bitonal/param>
		/// <returns>A bitonal bitmap image</returns>
		public static Bitmap ToBitonal(Bitmap img)
		{
			// A threshold of 0.5 sits at the midpoint of Color.GetBrightness, which ranges from 0
			// to 1.
			return ToBitonal(img, 0.5f);
		}

		/// <summary>
		/// Convert a color bitmap to bitonal
		/// source: http://forum.codecall.net/topic/76345-convert-color-image-to-black-and-white/
		/// </summary>
		/// <param name="img">The color bitmap to convert to bitonal/param>
		/// <param name="brightnessThreshold">The brightness threshold to be used while converting to bitonal</param>
		/// <returns>A bitonal bitmap image</returns>
		public static Bitmap ToBitonal(Bitmap img, float brightnessThreshold)
		{
			// A new 1bpp bitmap starts with all bits clear, so only pixels brighter than the
			// threshold need to be set. The rest stay at palette index 0.
			Bitmap b = new Bitmap(img.Width, img.Height, PixelFormat.Format1bppIndexed);

			// Figure out the colorbrightness of each pixel, if it's above the brightness value then color it white.
			BitmapData bmd = b.LockBits(new Rectangle(0, 0, b.Width, b.Height), ImageLockMode.ReadWrite, PixelFormat.Format1bppIndexed);

			for (int y = 0; y < img.Height; y++)
			{
				for (int x = 0; x < img.Width; x++)
				{
					// A pixel exactly at the threshold stays clear. GetPixel is slow, which makes
					// this loop cost one call per pixel.
					if (img.GetPixel(x, y).GetBrightness() > brightnessThreshold)
					{
						SetBitonalPixel(x, y, bmd, true);
					}
				}
			}
			b.UnlockBits(bmd);
			return b;
		}

		/// <summary>
		/// The image is copied into a temporary Bitmap so GetPixel can be used. The copy is
		/// disposed once the new 1bpp result exists.
		/// </summary>
		public static Bitmap ToBitonal(Image image)
		{
			using (var img = new Bitmap(image))
			{
				return ToBitonal(img);
			}
		}

		public static Bitmap ToBitonal(Image image, float brightnessThreshold)
		{
			using (var img = new Bitmap(image))
			{
				return ToBitonal(img, brightnessThreshold);
			}
		}

		/// <summary>
		/// Converts a Bitmap to grayscale
		/// Modified from : http://www.neowin.net/forum/topic/1079129-convert-image-to-grayscale-at-high-speed/
		/// </summary>
		/// <param name="b"></param>
		/// <returns></returns>
		public static unsafe bool ToBitonalUnsafe(Bitmap b)
		{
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

		/// <summary>
		/// Builds an 8bpp indexed bitmap with a linear gray palette, where entry i = (i, i, i).
		/// </summary>
		public static unsafe Bitmap ToGrayscale(Image img)
		{
			uint nColors = 256;
			int nWidth = img.Width;
			int nHeight = img.Height;

			Bitmap b8 = new Bitmap(nWidth, nHeight, PixelFormat.Format8bppIndexed);
			ColorPalette pal = GetColorPalette(nColors);
			for (uint i = 0; i < nColors; i++)
			{
				// With 256 colours, i * 255 / 255 = i, so the palette maps index to gray level one
				// to one.
				uint nval = i * 255 / (nColors - 1);
				pal.Entries[i] = Color.FromArgb((int)nval, (int)nval, (int)nval);
			}
			b8.Palette = pal;

			// The source is first drawn into a 24bpp RGB bitmap so that any input format can be
			// read with GetPixel.
			using (Bitmap b = new Bitmap(nWidth, nHeight, PixelFormat.Format24bppRgb))
			{
				using (Graphics g = Graphics.FromImage(b))
				{
					g.PageUnit = GraphicsUnit.Pixel;
					g.DrawImage(img, 0, 0, nWidth, nHeight);
				}

				Rectangle r = new Rectangle(0, 0, nWidth, nHeight);
				BitmapData bdata8 = b8.LockBits(r, ImageLockMode.WriteOnly, PixelFormat.Format8bppIndexed);
				IntPtr p8 = bdata8.Scan0;
				unsafe
				{
					byte* p8Base;
					// A negative stride means the rows are stored bottom-up. Starting at the last
					// row and using |stride| keeps the row 0 = top order.
					if (bdata8.Stride > 0) // Normal scan-line order
						p8Base = (byte*)p8.ToPointer();
					else // Bottom-up
						p8Base = (byte*)p8.ToPointer() + bdata8.Stride * (nHeight - 1);

					uint p8Stride = (uint)Math.Abs(bdata8.Stride);
					for (uint row = 0; row < nHeight; ++row)
					{
						for (uint col = 0; col < nWidth; ++col)
						{
							byte* p8Pixel = p8Base + row * p8Stride + col;
							Color pixel = b.GetPixel((int)col, (int)row);
							// Rec. 601 luma weights. For example, pure red (255, 0, 0) gives 76.2,
							// which rounds to 76.
							double luminance = (pixel.R * 0.299) + (pixel.G * 0.587) + (pixel.B * 0.114);

							*(p8Pixel) = (byte)(luminance * (nColors - 1) / 255 + 0.5);
						}
					}
					// The bits must be unlocked before the bitmap is returned, or it cannot be
					// drawn or saved.
					b8.UnlockBits(bdata8);
				}
			}

			return b8;
		}

        ///Convert Bitmap File to Grayscale
        ////<param name="bitmapPath">Input Bitmap File Path</param>
        ////<param name="jpegPath">Output Bitmap File Path</param>
        //////<returns>
        ////Returns -1 if failed else returns 0 in case of success
        //////</returns>
        public static int BitmapToGrayScale(string bitmapPath, string jpegPath)
        {
            // Passes both paths straight to the native ImagingUtility.dll export and returns its
            // status code unchanged.
            return ConvertBitmapToGrayscale(bitmapPath, jpegPath);
        }

        ///Convert Bitmap File to BitonalImage
        ////<param name="bitmapPath">Input Bitmap File Path</param>
        ////<param name="jpegPath">Output Bitonal File Path</param>
        //////<returns>
        ////Returns -1 if failed else returns 0 in case of success
        //////</returns>
        public static int BitmapToBitonal(string bitmapPath, string bitonalPath)
        {
            return ConvertBitmapToBitonal(bitmapPath, bitonalPath);
        }

		/// <summary>
		/// Convert a 1bpp grayscale bitmap to a 1bit per pixel "tiff byte array"
		/// </summary>
		/// <param name="img">The bitonal image to encode into bytes using the Tiff CCITT4 encoding algorithm</param>
		/// <param name="byScanlines">Set to true to write the Tiff data by using scan lines, false to use byte buffer at once</param>
		/// <returns>Returns a byte array encoded using the Tiff CCITT4 encoding algorithm</returns>
		public static byte[] BitmapToBitonalTiff(Bitmap img, bool byScanlines)
		{
			/* 
             * Modified from 
             * Originally from http://stackoverflow.com/questions/764214/c-sharp-use-libtiff-to-create-a-tiff-image/1046111#1046111
             * Libtiff problem detecting kCGImagePropertyDPIWidth
             * http://code.google.com/p/bitmiracle-libtiff/issues/detail?id=3
             * Get image format as an array of bytes with rows as a byte array
             */

			byte[] bytes = GetImageRasterBytes(img);

			// The whole TIFF is built in memory. A null return means the TIFF could not be opened
			// or a write failed.
			using (MemoryStream tiffMS = new MemoryStream())
			{
				using (Tiff image = Tiff.ClientOpen("InMemory", "w", tiffMS, new TiffStream()))
				{
					if (image == null)
						return null;

					int samplesPerPixel = 1;
					int bitsPerSample = 1;

					image.SetField(TiffTag.IMAGEWIDTH, img.Width);
					image.SetField(TiffTag.IMAGELENGTH, img.Height);
					image.SetField(TiffTag.SAMPLESPERPIXEL, samplesPerPixel);
					image.SetField(TiffTag.BITSPERSAMPLE, bitsPerSample);
					image.SetField(TiffTag.ORIENTATION, Orientation.TOPLEFT);
					// The entire image is written as a single strip, so strip 0 holds all rows.
					image.SetField(TiffTag.ROWSPERSTRIP, img.Height);
					image.SetField(TiffTag.XRESOLUTION, img.HorizontalResolution);
					image.SetField(TiffTag.YRESOLUTION, img.VerticalResolution);
					image.SetField(TiffTag.RESOLUTIONUNIT, ResUnit.INCH);
					image.SetField(TiffTag.PLANARCONFIG, PlanarConfig.CONTIG);
					image.SetField(TiffTag.FILLORDER, FillOrder.MSB2LSB);
					// MINISWHITE means a set bit is black. GetImageRasterBytes inverts 1bpp GDI+
					// data to match this.
					image.SetField(TiffTag.PHOTOMETRIC, Photometric.MINISWHITE);
					image.SetField(TiffTag.COMPRESSION, Compression.CCITTFAX4);

					int stride = image.ScanlineSize();
					// This is the GDI+ row stride, which is padded to 4 bytes. It can be larger
					// than the TIFF scanline size. For example, a 100 px row is 13 TIFF bytes but
					// 16 GDI+ bytes.
					int byteArrayWidth = bytes.Length / img.Height;

					//ORIGINAL: slow writting row by row
					if (byScanlines)
					{
						for (int i = 0, offset = 0; i < img.Height; i++)
						{
							bool isScanLineWritten = image.WriteScanline(bytes, offset, i, ((short)0));

							if (!isScanLineWritten) return null;

							// The offset moves by the GDI+ stride so that the padding bytes are
							// skipped.
							offset = offset + byteArrayWidth;
						}
					}
					else
					{
						///NEW: use a byte buffer using BlockCopy to improve performance (this way because sometimes stride is equal to image width, some times is not
						if (stride < byteArrayWidth)
						{
							// Each row is copied without its padding into a tightly packed buffer
							// of stride * height bytes, as the single strip expects.
							byte[] buffer = new byte[stride * img.Height];

							for (int i = 0, offset = 0, bufferPos = 0; i < img.Height; i++)
							{
								System.Buffer.BlockCopy(bytes, offset, buffer, bufferPos, stride);

								offset = offset + byteArrayWidth;
								bufferPos = bufferPos + stride;
							}

							int result = image.WriteEncodedStrip(0, buffer, buffer.Length);

							if (result <= 0) return null;
						}
						else //write the byte array at once
						{
							// When the sizes are equal there is no padding, so the raster can be
							// written as it is.
							int result = image.WriteEncodedStrip(0, bytes, bytes.Length);

							if (result <= 0) return null;
						}
					}
				}

				// GetBuffer returns the whole internal buffer. It may be longer than the TIFF
				// data, and the extra bytes are not part of the file.
				return tiffMS.GetBuffer();
			}
		}

		/// <summary>
		/// A null image returns null. The image is turned onto a bitmap that is twice the
		/// size of the rotated bounding box.
		/// </summary>
		internal static Image Rotate(Image image, int degrees)
		{
			if (image == null)
				return null;

			// Degrees are converted to radians for Math.Cos and Math.Sin. Rotate below still
			// takes degrees.
			double radians = degrees * System.Math.PI / 180;

			// The corners come back in order: origin, width edge, far corner, height edge.
			Point[] points = LocateCorners(image.Size, radians);

			/// Using old points as a reference, we can determine by how much we need to translate the image (as well as the size of the bitmap)
			int height = System.Math.Max(
				System.Math.Abs(points[2].Y - points[0].Y),
				System.Math.Abs(points[3].Y - points[1].Y));

			int width = System.Math.Max(
				System.Math.Abs(points[2].X - points[0].X),
				System.Math.Abs(points[3].X - points[1].X));

			Point offset = new Point();
			// The offset is the negation of the smallest corner coordinate, so it is zero or
			// positive whenever a corner falls left of or above the origin.
			offset.X = -1 * System.Math.Min(
				System.Math.Min(points[0].X, points[1].X),
				System.Math.Min(points[2].X, points[3].X));

			offset.Y = -1 * System.Math.Min(
				System.Math.Min(points[0].Y, points[1].Y),
				System.Math.Min(points[2].Y, points[3].Y));
			///

			Bitmap dest = new Bitmap(width * 2, height * 2);
			using (Graphics g = Graphics.FromImage(dest))
			{
				///Rotate about the origin, then move the turned corners onto the bitmap
				Matrix m = new Matrix();
				m.Translate(offset.X, offset.Y);
				m.Rotate(degrees);
				g.Transform = m;

				g.DrawImage(image, 0, 0, image.Width, image.Height);
			}

			return dest;
		}

		/// <summary>
		/// Rotates the four corners of a rectangle anchored at (0,0) by the given angle. The
		/// results are truncated to integers.
		/// </summary>
		private static Point[] LocateCorners(Size size, double radians)
		{
			Point[] ret = new Point[4];

			double fourthAngle = System.Math.PI / 2.0;

			///Store the 4 corners of our image
			ret[0] = new Point(0, 0);

			// At 90 degrees for a 100x50 image, this corner is (0, 100).
			ret[1] = new Point(
				(int)(size.Width * System.Math.Cos(radians)),
				(int)(size.Width * System.Math.Sin(radians)));

			ret[2] = new Point(
				(int)((size.Width * System.Math.Cos(radians)) - (size.Height * System.Math.Cos(fourthAngle - radians))),
				(int)((size.Width * System.Math.Sin(radians)) + (size.Height * System.Math.Cos(radians))));

			ret[3] = new Point(
				(int)(-size.Height * System.Math.Cos(fourthAngle - radians)),
				(int)(size.Height * System.Math.Sin(fourthAngle - radians)));
			///

			return ret;
		}

		private static unsafe void SetBitonalPixel(int x, int y, BitmapData bmd, bool pixel)
		{
			byte* row = (byte*)bmd.Scan0.ToPointer();
			// Each row holds 8 pixels per byte. x >> 3 selects the byte, and mask 0x80 >> (x & 7)
			// selects the bit with the leftmost pixel in the high bit. For example, x = 10 gives
			// byte 1 and mask 0x20.
			int index = (y * bmd.Stride) + (x >> 3);
			byte mask = (byte)(0x80 >> (x & 0x7));

			if (pixel)
			{
				row[index] |= mask;
			}
			else
			{
				// Clearing the bit uses the inverted mask, which leaves the other seven pixels in
				// the byte unchanged.
				row[index] &= (byte)(mask ^ 0xff);
			}
		}

		/// <summary>
		/// GDI+ offers no public ColorPalette constructor. Instead, the palette is taken from a 1x1
		/// bitmap whose indexed format holds nColors entries.
		/// </summary>
		private static ColorPalette GetColorPalette(uint nColors)
		{
			PixelFormat fmt = PixelFormat.Format1bppIndexed;

			if (nColors > 2) fmt = PixelFormat.Format4bppIndexed;
			if (nColors > 16) fmt = PixelFormat.Format8bppIndexed;

			ColorPalette ccp;
			using (Bitmap b1 = new Bitmap(1, 1, fmt))
			{
				ccp = b1.Palette;
			}

			return ccp;
		}

		/// <summary>
		/// Extracts the image bytes (encoded as bitonal) to proper be eported as TIFF using the CCITT4 algorithm
		/// </summary>
		/// <param name="img">The image to have the bytes extracted</param>
		/// <returns>The image bytes encoded as bitinal representation</returns>
		private static byte[] GetImageRasterBytes(Bitmap img)
		{
			Rectangle rect = new Rectangle(0, 0, img.Width, img.Height);
			Bitmap src = img;
			byte[] bytes = null;

			try
			{
				// Images that are not already 1bpp are thresholded into a temporary bitmap. That
				// bitmap is disposed in the finally block, but the caller's bitmap never is.
				if (img.PixelFormat != PixelFormat.Format1bppIndexed)
				{
					src = convertToBitonal(img);
				}

				BitmapData bitmapData = src.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format1bppIndexed);

				bytes = new byte[bitmapData.Stride * bitmapData.Height];
				System.Runtime.InteropServices.Marshal.Copy(bitmapData.Scan0, bytes, 0, bytes.Length);

				src.UnlockBits(bitmapData);
			}
			finally
			{
				if (!ReferenceEquals(src, img))
				{
					src.Dispose();
					src = null;
				}
			}

			// GDI+ 1bpp bits, whether from the image or from convertToBitonal, are 1 for white,
			// so all are inverted to suit the MINISWHITE encoding.
			for (int i = 0; i < bytes.Length; i++)
			{
				bytes[i] = (byte)~bytes[i];
			}

			return bytes;
		}

		/// <summary>
		/// Thresholds on the sum of the blue, green and red bytes of each 32bpp pixel. Sums above
		/// 500 set the bit. For example, three bytes of 200 give 600, which sets it.
		/// </summary>
		private static Bitmap convertToBitonal(Bitmap original)
		{
			int stride;
			byte[] sourceBuffer = extractBytes(original, out stride);

			// Create destination bitmap
			Bitmap destination = new Bitmap(original.Width, original.Height, PixelFormat.Format1bppIndexed);

			// Lock destination bitmap in memory
			destination.SetResolution(original.HorizontalResolution, original.VerticalResolution);
			BitmapData destinationData = destination.LockBits(new Rectangle(0, 0, destination.Width, destination.Height), ImageLockMode.WriteOnly, PixelFormat.Format1bppIndexed);
			int byteCount = destinationData.Stride * destinationData.Height;
			byte[] destinationBuffer = new byte[byteCount];

			// Iterate lines
			int sourceIndex = 0;
			int destinationIndex = 0;
			int pixelTotal = 0;
			byte destinationValue = 0;
			int pixelValue = 128;
			int height = destination.Height;
			int width = destination.Width;
			int threshold = 500;

			for (int line = 0; line < height; line++)
			{
				// Both indices restart at each row's stride so that the padding bytes of either
				// buffer are never read as pixels.
				sourceIndex = line * stride;
				destinationIndex = line * destinationData.Stride;
				destinationValue = 0;
				pixelValue = 128;

				for (int pixel = 0; pixel < width; pixel++)
				{
					// Compute pixel brightness (i.e. total of Red, Green, and Blue values)
					pixelTotal = sourceBuffer[sourceIndex] + sourceBuffer[sourceIndex + 1] + sourceBuffer[sourceIndex + 2];

					if (pixelTotal > threshold)
						destinationValue += (byte)pixelValue;

					// After the eighth pixel, the bit weight has reached 1. The byte is then
					// stored and the weight starts again at 128, the most significant bit.
					if (pixelValue == 1)
					{
						destinationBuffer[destinationIndex] = destinationValue;
						destinationIndex++;
						destinationValue = 0;
						pixelValue = 128;
					}
					else
					{
						pixelValue >>= 1;
					}

					sourceIndex += 4;
				}

				// This stores a partial last byte when the width is not a multiple of 8. For
				// example, with width 10, the last 2 pixels go in bits 0x80 and 0x40.
				if (pixelValue != 128)
					destinationBuffer[destinationIndex] = destinationValue;
			}
			// Copy binary data to destination bitmap
			Marshal.Copy(destinationBuffer, 0, destinationData.Scan0, byteCount);

			// Unlock destination bitmap
			destination.UnlockBits(destinationData);

			return destination;
		}

		/// <summary>
		/// Returns a copy of the pixel bytes in 32bpp ARGB form and outputs the row stride. A
		/// converted copy is always disposed, but the original never is.
		/// </summary>
		private static byte[] extractBytes(Bitmap original, out int stride)
		{
			Bitmap source = null;
			byte[] sourceBuffer = null;

			try
			{
				// If original bitmap is not already in 32 BPP, ARGB format, then convert
				if (original.PixelFormat != PixelFormat.Format32bppArgb)
				{
					source = new Bitmap(original.Width, original.Height, PixelFormat.Format32bppArgb);
					source.SetResolution(original.HorizontalResolution, original.VerticalResolution);
					using (Graphics g = Graphics.FromImage(source))
					{
						// The image is drawn unscaled at 0,0 onto a bitmap of the same size, so
						// each pixel maps one to one.
						g.DrawImageUnscaled(original, 0, 0);
					}
				}
				else
				{
					source = original;
				}

				// Lock source bitmap in memory
				BitmapData sourceData = source.LockBits(new Rectangle(0, 0, source.Width, source.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);

				// Copy image data to binary array
				int imageSize = sourceData.Stride * sourceData.Height;
				sourceBuffer = new byte[imageSize];

				Marshal.Copy(sourceData.Scan0, sourceBuffer, 0, imageSize);

				// Unlock source bitmap
				source.UnlockBits(sourceData);

				stride = sourceData.Stride;
			}
			finally
			{
				if (!ReferenceEquals(source, original))
					source.Dispose();
			}

			return sourceBuffer;
		}
	}
}
