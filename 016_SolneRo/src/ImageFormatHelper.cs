/*
 * Turns text into the ItemColorDepth and SolneRoFormat enums and maps each single SolneRoFormat
 * value to a System.Drawing ImageFormat. The string overload of GetImageFormat parses first, then
 * runs the enum switch.
 */
using System;
using System.Drawing.Imaging;

namespace SolneRo {
	public sealed class ImageFormatHelper {
		private ImageFormatHelper() {
		}

		public static ItemColorDepth GetItemColorDepth(string colorDepthString) {
			// Parsing ignores case, so "tiff" and "TIFF" both succeed; an unknown name throws.
			return (ItemColorDepth) Enum.Parse(typeof(ItemColorDepth), colorDepthString, true);
		}

		public static SolneRoFormat GetSolneRoFormat(string imageFormatString) {
			return (SolneRoFormat) Enum.Parse(typeof(SolneRoFormat), imageFormatString, true);
		}

		public static ImageFormat GetImageFormat(string imageFormatString) {
			return GetImageFormat(GetSolneRoFormat(imageFormatString));
		}

		public static ImageFormat GetImageFormat(SolneRoFormat solneRoFormat) {
			switch (solneRoFormat) {
				case SolneRoFormat.Native:
					// Native has no matching ImageFormat, so callers get null.
					return null;
				case SolneRoFormat.Bmp:
					return ImageFormat.Bmp;
				case SolneRoFormat.Gif:
					return ImageFormat.Gif;
				case SolneRoFormat.Jpeg:
					return ImageFormat.Jpeg;
				case SolneRoFormat.Png:
					return ImageFormat.Png;
				case SolneRoFormat.Tiff:
					return ImageFormat.Tiff;
				default:
					throw new ArgumentOutOfRangeException("Unknown value.", solneRoFormat, "solneRoFormat");
			}
		}
	}
}
