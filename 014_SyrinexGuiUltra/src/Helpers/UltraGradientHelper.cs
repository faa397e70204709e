/*
 * Paints a linear gradient over a rectangle at the origin, using Office2003ColorTable's
 * quick-customize colors and reloading them whenever XPThemes reports a theme change. A subscriber
 * to ExternalLoadColors takes over that reload, and the properties let callers set colors and
 * direction.
 */
namespace Syrinex.Gui.Ultra.Helpers {
	using System;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Windows.Forms;
	using Infragistics.Win;

	public class UltraGradientHelper {
		private Color _startColor = Color.White;
		private Color _endColor = Color.Blue;
		private LinearGradientMode _angle = LinearGradientMode.ForwardDiagonal;
		
		public delegate void ExternalLoadColorsDelegate();

		public event ExternalLoadColorsDelegate ExternalLoadColors;

		public UltraGradientHelper() {
			InternalLoadColors();

			XPThemes.ThemeChanged += LoadColors;
		}

		public Color StartColor {
			get { return _startColor; }
			set { _startColor = value; }
		}

		public Color EndColor {
			get { return _endColor; }
			set { _endColor = value; }
		}

		public LinearGradientMode Angle {
			get { return _angle; }
			set { _angle = value; }
		}

		public void PaintGradient(PaintEventArgs e, int width, int height) {
			// Brush and fill share the same rectangle, so the gradient spans exactly the width and
			// height passed in.
			LinearGradientBrush brush = new LinearGradientBrush(new Rectangle(0, 0, width, height), _startColor, _endColor, _angle);
			e.Graphics.FillRectangle(brush, new Rectangle(0, 0, width, height));
		}

		private void LoadColors(object sender, EventArgs e) {
			// With a subscriber present only it runs, and the palette colors are not reloaded
			// here.
			if(ExternalLoadColors != null) {
				ExternalLoadColors();
			} else {
				InternalLoadColors();
			}
		}

		private void InternalLoadColors() {
			StartColor = Office2003ColorTable.Colors.QuickCustomizeGradientLight;
			EndColor = Office2003ColorTable.Colors.QuickCustomizeGradientDark;
		}
	}
}
