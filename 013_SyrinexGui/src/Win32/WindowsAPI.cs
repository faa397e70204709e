using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Syrinex.Gui.Win32
{
	/// <summary>
	/// Win32 rectangle, edge-based.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct RECT
	{
		public int left;
		public int top;
		public int right;
		public int bottom;
	}

	/// <summary>
	/// DrawText format flags (DT_*).
	/// </summary>
	[Flags]
	public enum DrawTextFormatFlags
	{
		DT_TOP = 0x0,
		DT_LEFT = 0x0,
		DT_CENTER = 0x1,
		DT_RIGHT = 0x2,
		DT_VCENTER = 0x4,
		DT_BOTTOM = 0x8,
		DT_WORDBREAK = 0x10,
		DT_SINGLELINE = 0x20,
		DT_NOCLIP = 0x100,
		DT_CALCRECT = 0x400,
		DT_NOPREFIX = 0x800,
		DT_END_ELLIPSIS = 0x8000
	}

	/// <summary>
	/// Background mix mode for SetBkMode.
	/// </summary>
	public enum BackgroundMode
	{
		TRANSPARENT = 1,
		OPAQUE = 2
	}

	/// <summary>
	/// user32 and gdi32 calls used for text. Under Mono they go to stubs/native (user32.c, gdi32.c), which
	/// measure and draw through libgdiplus, the same engine System.Drawing uses.
	/// </summary>
	public sealed class WindowsAPI
	{
		private WindowsAPI() { }

		[DllImport("user32.dll")]
		public static extern IntPtr GetDC(IntPtr hWnd);

		[DllImport("user32.dll")]
		public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

		[DllImport("user32.dll", CharSet = CharSet.Unicode, EntryPoint = "DrawTextW")]
		public static extern int DrawText(IntPtr hDC, string lpString, int nCount, ref RECT lpRect, DrawTextFormatFlags uFormat);

		[DllImport("gdi32.dll")]
		public static extern IntPtr SelectObject(IntPtr hDC, IntPtr hObject);

		[DllImport("gdi32.dll")]
		public static extern bool DeleteObject(IntPtr hObject);

		[DllImport("gdi32.dll")]
		public static extern int SetBkMode(IntPtr hDC, BackgroundMode mode);

		[DllImport("gdi32.dll")]
		public static extern int SetTextColor(IntPtr hDC, int crColor);
	}

	/// <summary>
	/// Colour conversions for GDI.
	/// </summary>
	public sealed class ColorUtil
	{
		private ColorUtil() { }

		/// <summary>
		/// COLORREF is 0x00BBGGRR.
		/// </summary>
		public static int GetCOLORREF(Color color)
		{
			return color.R | (color.G << 8) | (color.B << 16);
		}
	}
}
