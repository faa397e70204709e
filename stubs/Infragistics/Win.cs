// Stand-in for the Infragistics WinForms controls (commercial, not served): Infragistics.Shared and Infragistics.Win
// types that the project calls, written from its callers. Appearances paint through System.Drawing.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Infragistics.Shared
{
	/// <summary>
	/// Keyed collections find items by a linear search on a key function. Appearances raise Changed
	/// on each set, so a handler hooked through Attach runs again, and they draw backgrounds and
	/// content with plain System.Drawing brushes.
	/// </summary>
	public class PropChangeInfo
	{
		public PropChangeInfo(object source, object propId) { Source = source; PropId = propId; }
		public object Source { get; }
		public object PropId { get; }
	}

	public delegate void SubObjectPropChangeEventHandler(PropChangeInfo propChange);

	/// <summary>A collection whose items are found by their key.</summary>
	public class KeyedList<T> : Collection<T>
	{
		private readonly Func<T, string> _key;
		public KeyedList(Func<T, string> key) { _key = key; }
		public T this[string key]
		{
			get
			{
				foreach (T item in this) if (_key(item) == key) return item;
				throw new ArgumentException("Key not found: " + key);
			}
		}
		public bool Exists(string key) { foreach (T item in this) if (_key(item) == key) return true; return false; }
		public void AddRange(T[] items) { foreach (T item in items) Add(item); }
	}
}

namespace Infragistics.Win
{
	public enum DefaultableBoolean { Default, True, False }
	public enum GradientStyle { Default, None, Vertical, Horizontal, ForwardDiagonal, BackwardDiagonal, HorizontalWithMiddle }
	public enum HAlign { Default, Left, Center, Right }
	public enum VAlign { Default, Top, Middle, Bottom }
	public enum UIElementBorderStyle { Default, None, Solid, Inset, Raised }
	public enum ScaleImage { Default, Never, OnlyWhenNeeded, Always }
	public enum ShowInkButton { Default, Always, Never }
	public enum Alpha { Default, Opaque, Transparent }

	public class FontData
	{
		internal event EventHandler Changed;
		private DefaultableBoolean _bold;
		private string _name;
		private float _size;
		public DefaultableBoolean Bold { get { return _bold; } set { _bold = value; Changed?.Invoke(this, EventArgs.Empty); } }
		public string BoldAsString { get { return _bold.ToString(); } set { Bold = (DefaultableBoolean)Enum.Parse(typeof(DefaultableBoolean), value, true); } }
		public string Name { get { return _name; } set { _name = value; Changed?.Invoke(this, EventArgs.Empty); } }
		public float SizeInPoints { get { return _size; } set { _size = value; Changed?.Invoke(this, EventArgs.Empty); } }

		/// <summary>The font these settings make of the control's own font.</summary>
		public Font Apply(Font font)
		{
			if (_bold == DefaultableBoolean.Default && _name == null && _size <= 0) return font;
			FontStyle style = _bold == DefaultableBoolean.True ? font.Style | FontStyle.Bold : _bold == DefaultableBoolean.False ? font.Style & ~FontStyle.Bold : font.Style;
			return new Font(_name ?? font.FontFamily.Name, _size > 0 ? _size : font.SizeInPoints, style);
		}
	}

	/// <summary>Colours, gradient, image, font and text alignment of a control or tool.</summary>
	public abstract class AppearanceBase
	{
		public event EventHandler Changed;
		private Color _backColor = Color.Empty, _backColor2 = Color.Empty, _foreColor = Color.Empty;
		private GradientStyle _gradient;
		private object _image;
		private HAlign _hAlign;
		private VAlign _vAlign;

		protected AppearanceBase() { FontData.Changed += (s, e) => OnChanged(); }
		protected void OnChanged() { Changed?.Invoke(this, EventArgs.Empty); }

		/// <summary>Moves a control's change handler from its old appearance to the new one and runs it once.</summary>
		public static AppearanceBase Attach(ref AppearanceBase field, AppearanceBase value, EventHandler changed)
		{
			if (field != null) field.Changed -= changed;
			field = value;
			if (field != null) { field.Changed += changed; changed(value, EventArgs.Empty); }
			return value;
		}

		public short AlphaLevel { get; set; }
		public Alpha ThemedElementAlpha { get; set; }
		public Color BackColor { get { return _backColor; } set { _backColor = value; OnChanged(); } }
		public Color BackColor2 { get { return _backColor2; } set { _backColor2 = value; OnChanged(); } }
		public Color ForeColor { get { return _foreColor; } set { _foreColor = value; OnChanged(); } }
		public GradientStyle BackGradientStyle { get { return _gradient; } set { _gradient = value; OnChanged(); } }
		public object Image { get { return _image; } set { _image = value; OnChanged(); } }
		public FontData FontData { get; } = new FontData();
		public HAlign TextHAlign { get { return _hAlign; } set { _hAlign = value; OnChanged(); } }
		public VAlign TextVAlign { get { return _vAlign; } set { _vAlign = value; OnChanged(); } }
		public string TextHAlignAsString { get { return _hAlign.ToString(); } set { TextHAlign = (HAlign)Enum.Parse(typeof(HAlign), value, true); } }
		public string TextVAlignAsString { get { return _vAlign.ToString(); } set { TextVAlign = (VAlign)Enum.Parse(typeof(VAlign), value, true); } }

		/// <summary>Fills bounds with the back colour, or the gradient from BackColor to BackColor2.</summary>
		public void DrawBackground(Graphics g, Rectangle bounds, Color fallback)
		{
			if (bounds.Width <= 0 || bounds.Height <= 0) return;
			Color c1 = _backColor.IsEmpty ? fallback : _backColor;
			if (_backColor2.IsEmpty || _gradient == GradientStyle.Default || _gradient == GradientStyle.None)
			{
				if (c1.A > 0) using (var brush = new SolidBrush(c1)) g.FillRectangle(brush, bounds);
				return;
			}
			LinearGradientMode mode = _gradient == GradientStyle.Vertical ? LinearGradientMode.Vertical
				: _gradient == GradientStyle.ForwardDiagonal ? LinearGradientMode.ForwardDiagonal
				: _gradient == GradientStyle.BackwardDiagonal ? LinearGradientMode.BackwardDiagonal : LinearGradientMode.Horizontal;
			using (var brush = new LinearGradientBrush(bounds, c1, _backColor2, mode))
			{
				if (_gradient == GradientStyle.HorizontalWithMiddle) brush.SetBlendTriangularShape(0.5f);
				g.FillRectangle(brush, bounds);
			}
		}

		/// <summary>Draws the image (left) and the text aligned as TextHAlign/TextVAlign say.</summary>
		public void DrawContent(Graphics g, Rectangle bounds, string text, Font font, Color fallbackFore, HAlign defaultH)
		{
			Image image = _image as Image;
			if (image != null)
			{
				g.DrawImage(image, bounds.Left, bounds.Top + (bounds.Height - image.Height) / 2, image.Width, image.Height);
				bounds = new Rectangle(bounds.Left + image.Width + 2, bounds.Top, bounds.Width - image.Width - 2, bounds.Height);
			}
			if (string.IsNullOrEmpty(text)) return;
			HAlign h = _hAlign == HAlign.Default ? defaultH : _hAlign;
			using (var format = new StringFormat())
			using (var brush = new SolidBrush(_foreColor.IsEmpty ? fallbackFore : _foreColor))
			{
				format.Alignment = h == HAlign.Center ? StringAlignment.Center : h == HAlign.Right ? StringAlignment.Far : StringAlignment.Near;
				format.LineAlignment = _vAlign == VAlign.Middle ? StringAlignment.Center : _vAlign == VAlign.Bottom ? StringAlignment.Far : StringAlignment.Near;
				format.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
				Font drawFont = FontData.Apply(font);
				g.DrawString(text, drawFont, brush, bounds, format);
				if (drawFont != font) drawFont.Dispose();
			}
		}
	}

	public class Appearance : AppearanceBase
	{
	}

	/// <summary>Raised when the desktop theme changes; plain WinForms here has no themes, so it is never raised.</summary>
	public static class XPThemes
	{
		public static event EventHandler ThemeChanged { add { } remove { } }
	}

	/// <summary>
	/// This stub returns fixed colours, whereas the Infragistics Office 2003 colours follow the
	/// current Windows colour scheme.
	/// </summary>
	public static class Office2003Colors
	{
		public static Color QuickCustomizeGradientLight { get { return Color.FromArgb(203, 225, 252); } }
		public static Color QuickCustomizeGradientDark { get { return Color.FromArgb(89, 135, 214); } }
	}

	public class Office2003ColorTable
	{
		public static Office2003ColorTable Colors { get; } = new Office2003ColorTable();
		public Color QuickCustomizeGradientLight { get { return Office2003Colors.QuickCustomizeGradientLight; } }
		public Color QuickCustomizeGradientDark { get { return Office2003Colors.QuickCustomizeGradientDark; } }
	}
}
