/*
 * Measures and draws single strings through GDI instead of GDI+. Each GDI method follows the same
 * order: get a device context from the Graphics, or from the screen when no Graphics is given;
 * select a GDI font made from the Font; call DrawText; select the previous font back; delete the
 * created font; and release the device context the same way it was obtained. DrawReverseString
 * uses GDI+ transforms instead, drawing text rotated 180 degrees inside its rectangle.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Syrinex.Gui.Win32;

namespace Syrinex.Gui.General
{

    /// <summary>
    /// Text utility class.
    /// </summary>
    public class TextUtil
    {
        #region constructor

        /// <summary>
        /// construct
        /// </summary>
        private TextUtil()
        {
        }

        #endregion

        #region method

        /// <summary>
        /// Gets the size of the text.
        /// </summary>
        /// <param name="graphics">Graphics.</param>
        /// <param name="text">Text.</param>
        /// <param name="font">Font.</param>
        /// <returns>size of the text</returns>
        public static Size GetTextSize(Graphics graphics, string text, Font font)
        {
            // A null graphics falls back to the screen device context, which ReleaseDC frees
            // below.
            IntPtr dc = IntPtr.Zero;

            if (graphics != null)
            {
                dc = graphics.GetHdc();
            }
            else
            {
                dc = WindowsAPI.GetDC(IntPtr.Zero);
            }

            // ToHfont creates a new GDI font handle that this method owns and deletes below.
            IntPtr hFont = font.ToHfont();
            // The previous font is kept so it can be selected back before the created font is
            // deleted; a GDI object must not be deleted while it is selected into a DC.
            IntPtr oldFont = WindowsAPI.SelectObject(dc, hFont);

            RECT rc = new RECT();
            rc.left = 0;
            rc.right = 0;
            rc.top = 0;
            rc.bottom = 0;

            // DT_CALCRECT makes DrawText measure instead of draw, growing right and bottom from
            // the zero rectangle. For text measuring 52x16 pixels, rc ends at (0,0,52,16) and the
            // result is 52x16.
            DrawTextFormatFlags format = (DrawTextFormatFlags.DT_SINGLELINE | DrawTextFormatFlags.DT_NOCLIP | DrawTextFormatFlags.DT_CALCRECT);
            WindowsAPI.DrawText(dc, text, text.Length, ref rc, format);

            WindowsAPI.SelectObject(dc, oldFont);
            WindowsAPI.DeleteObject(hFont);

            if (graphics != null)
            {
                // GetHdc must be paired with ReleaseHdc before the Graphics is used again.
                graphics.ReleaseHdc(dc);
            }
            else
            {
                WindowsAPI.ReleaseDC(IntPtr.Zero, dc);
            }

            return new Size(rc.right - rc.left, rc.bottom - rc.top);
        }

		/// <summary>
		/// Gets the size of the text.
		/// </summary>
		/// <param name="graphics">Graphics.</param>
		/// <param name="text">Text.</param>
		/// <param name="font">Font.</param>
		/// <returns>size of the text</returns>
		public static Size GetTextSize(Graphics graphics, string text, Font font, ref Rectangle rc, DrawTextFormatFlags drawFlags)
		{
			IntPtr dc = IntPtr.Zero;

			if (graphics != null)
			{
				dc = graphics.GetHdc();
			}
			else
			{
				dc = WindowsAPI.GetDC(IntPtr.Zero);
			}

			IntPtr hFont = font.ToHfont();
			IntPtr oldFont = WindowsAPI.SelectObject(dc, hFont);

			RECT rcApi = new RECT();
			rcApi.left  = rc.Left;
			rcApi.right = rc.Right;
			rcApi.top   = rc.Top;
			rcApi.bottom= rc.Bottom;

			// With DT_CALCRECT in drawFlags the rectangle is adjusted to fit the text, keeping the
			// caller's width for multi-line wrapping. Without it the text is drawn and the
			// returned size equals the input rectangle's size.
			WindowsAPI.DrawText(dc, text, text.Length, ref rcApi, drawFlags);

			WindowsAPI.SelectObject(dc, oldFont);
			WindowsAPI.DeleteObject(hFont);

			if (graphics != null)
			{
				graphics.ReleaseHdc(dc);
			}
			else
			{
				WindowsAPI.ReleaseDC(IntPtr.Zero, dc);
			}

			return new Size(rcApi.right - rcApi.left, rcApi.bottom - rcApi.top);
		}

		/// <summary>
		/// Draws the text.
		/// </summary>
		/// <param name="graphics">Graphics.</param>
		/// <param name="text">Text.</param>
		/// <param name="font">Font.</param>
		/// <param name="rect">Rect.</param>
		public static void DrawText(Graphics graphics, string text, Font font, Rectangle rect)
        {
            IntPtr dc = graphics.GetHdc();

            IntPtr hFont = font.ToHfont();
            IntPtr oldFont = WindowsAPI.SelectObject(dc, hFont);
            // Transparent mode paints only the glyphs, leaving the background under the text as it
            // was.
            WindowsAPI.SetBkMode(dc, BackgroundMode.TRANSPARENT);

            RECT r = new RECT();
            r.left = rect.Left;
            r.top = rect.Top;
            // Right and bottom are computed from width and height, so they are the exclusive
            // edges.
            r.right = r.left + rect.Width;
            r.bottom = r.top + rect.Height;

            // Draws one line, shows '&' literally and cuts text too wide for the rectangle with an
            // ellipsis. No text color is set here, so the DC's current color is used.
            DrawTextFormatFlags format = (DrawTextFormatFlags.DT_LEFT | DrawTextFormatFlags.DT_TOP | DrawTextFormatFlags.DT_NOPREFIX | DrawTextFormatFlags.DT_NOCLIP | DrawTextFormatFlags.DT_SINGLELINE | DrawTextFormatFlags.DT_END_ELLIPSIS);
            WindowsAPI.DrawText(dc, text, text.Length, ref r, format);

            WindowsAPI.SelectObject(dc, oldFont);
            WindowsAPI.DeleteObject(hFont);

            graphics.ReleaseHdc(dc);
        }

        /// <summary>
        /// Draws the text.
        /// </summary>
        /// <param name="graphics">Graphics.</param>
        /// <param name="text">Text.</param>
        /// <param name="font">Font.</param>
        /// <param name="rect">Rect.</param>
        /// <param name="textColor">text color</param>
        public static void DrawText(Graphics graphics, string text, Font font, Rectangle rect, Color textColor)
        {
            IntPtr dc = graphics.GetHdc();

            IntPtr hFont = font.ToHfont();
            IntPtr oldFont = WindowsAPI.SelectObject(dc, hFont);

            // ColorUtil.GetCOLORREF supplies the int that SetTextColor takes.
            int colorref = ColorUtil.GetCOLORREF(textColor);
            WindowsAPI.SetTextColor(dc, colorref);

            WindowsAPI.SetBkMode(dc, BackgroundMode.TRANSPARENT);    // text only

            RECT r = new RECT();
            r.left = rect.Left;
            r.top = rect.Top;
            r.right = r.left + rect.Width;
            r.bottom = r.top + rect.Height;
            DrawTextFormatFlags format = (DrawTextFormatFlags.DT_LEFT | DrawTextFormatFlags.DT_TOP | DrawTextFormatFlags.DT_NOPREFIX | DrawTextFormatFlags.DT_NOCLIP | DrawTextFormatFlags.DT_SINGLELINE | DrawTextFormatFlags.DT_END_ELLIPSIS);
            WindowsAPI.DrawText(dc, text, text.Length, ref r, format);

            WindowsAPI.SelectObject(dc, oldFont);
            WindowsAPI.DeleteObject(hFont);

            graphics.ReleaseHdc(dc);
        }

        /// <summary>
        /// Draws the reverse string.
        /// </summary>
        /// <param name="g">G.</param>
        /// <param name="drawText">Draw text.</param>
        /// <param name="drawFont">Draw font.</param>
        /// <param name="drawRect">Draw rectangle.</param>
        /// <param name="drawBrush">Draw brush.</param>
        /// <param name="drawFormat">Draw format.</param>
        public static void DrawReverseString(Graphics g, string drawText, Font drawFont, Rectangle drawRect, Brush drawBrush, StringFormat drawFormat)
        {
            // The container saves the current transform, so EndContainer undoes the translation
            // and rotation.
            System.Drawing.Drawing2D.GraphicsContainer container = g.BeginContainer();

            // The rotation applies to points first and this offset after, so a point (x, y) lands
            // at (2L + W - x, 2T + H - y), which maps the rectangle onto itself. Example: a
            // rectangle at (10, 20) sized 100x30 gives an offset of (120, 70); its corner (10, 20)
            // maps to (110, 50) and (110, 50) maps back to (10, 20), so the string appears upside
            // down in the same place.
            g.TranslateTransform(drawRect.Left * 2 + drawRect.Width, drawRect.Top * 2 + drawRect.Height);
            g.RotateTransform(180);				// 180 degrees

            g.DrawString(drawText, drawFont, drawBrush, drawRect, drawFormat);

            g.EndContainer(container);
        }

        #endregion

    }
}
