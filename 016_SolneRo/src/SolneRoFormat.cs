using System;

namespace SolneRo
{
	/// <summary>
	/// List of supported image formats.
	/// </summary>
	[Flags]
	public enum SolneRoFormat
	{
		/// <summary>
		/// These are bit flags, so formats can be combined, for example Bmp | Png is 0x12.
		/// </summary>
		Native = 0x00000001,
		Bmp = 0x00000002,
		Gif = 0x00000004,
		Jpeg = 0x00000008,
		Png = 0x00000010,
		Tiff = 0x00000020
	}
}
