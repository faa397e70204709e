/*
 * Exercises the Ultra image and editing controls. Each control is docked into a shown 400x300 form
 * and pending messages are pumped. The test then drives it through public members, toolbar items
 * found by text, or private event handlers called by reflection. Zoom steps, rotation, panning,
 * image switching, custom toolbar items, cropping, currency parsing, panel layout and gradient
 * painting are checked by state or by sampled pixels. Find<T> comes from FormsTests through the
 * static using.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinScrollBar;
using Syrinex.Gui.Ultra.Controls;
using Syrinex.Gui.Ultra.Helpers;
using Xunit;
using static Syrinex.Gui.Ultra.Tests.FormsTests;

namespace Syrinex.Gui.Ultra.Tests
{
	public class ControlsTests
	{
		/// <summary>Shows control in a form and runs the test on it.</summary>
		static void Hosted<T>(T control, Action<T> test) where T : Control
		{
			// Disposing the form when the test returns also disposes the hosted control.
			using (var form = new Form { ClientSize = new Size(400, 300) })
			{
				control.Dock = DockStyle.Fill;
				form.Controls.Add(control);
				form.Show();
				// Processes queued layout and handle messages, so sizes and scrollbars are current
				// before the test runs.
				Application.DoEvents();
				test(control);
			}
		}

		/// <summary>
		/// Looks up an item on pictureToolbar by its Text. Single fails if none or several match.
		/// </summary>
		static ToolStripItem Tool(Control control, string text) =>
			control.Controls.Find("pictureToolbar", true).OfType<ToolStrip>().Single().Items.Cast<ToolStripItem>().Single(i => i.Text == text);

		[Fact]
		public void InteractiveImageView_ZoomsRotatesAndPans()
		{
			Hosted(new InteractiveImageView(), view =>
			{
				view.ImageAutoScroll = true;
				view.Image = new Bitmap(1200, 900);
				view.Zoom = 100;
				view.ZoomIn();
				// Zoom moves in steps of 15: from 100, one step in gives 115, and two steps out
				// give 85.
				Assert.Equal(115, view.Zoom);
				view.ZoomOut();
				view.ZoomOut();
				Assert.Equal(85, view.Zoom);
				view.RotateClockwise();
				Assert.Equal(RotateFlipType.Rotate90FlipNone, view.RotateFlipType);
				view.RotateCounterClockwise();
				view.RotateCounterClockwise();
				// Starting from 90, two counter-clockwise turns pass 0 and wrap round to 270.
				Assert.Equal(RotateFlipType.Rotate270FlipNone, view.RotateFlipType);
				var bar = Find<UltraScrollBar>(view, "_horizontalScrollbar");
				// A 1200-pixel-wide image at 85% is wider than the 400-pixel client, so the
				// horizontal bar is shown.
				Assert.True(bar.Visible);
				int before = bar.Value;
				view.PanRight();
				Assert.True(bar.Value > before);
				view.PanLeft();
				// PanLeft undoes PanRight exactly and returns the bar to its starting value.
				Assert.Equal(before, bar.Value);
				// A zoom this small is refused with an exception rather than clamped.
				Assert.Throws<ArgumentException>(() => view.Zoom = 5);
			});
		}

		[Fact]
		public void InteractivePictureBox_ToolbarButtonsDriveTheView()
		{
			Hosted(new InteractivePictureBox(), box =>
			{
				box.Image = new Bitmap(300, 200);
				var view = Find<InteractiveImageView>(box, "_imageView");
				view.Zoom = 100;
				Tool(box, "Zoom In").PerformClick();
				Assert.Equal(115, view.Zoom);
				Tool(box, "Rotate Clockwise").PerformClick();
				Assert.Equal(RotateFlipType.Rotate90FlipNone, view.RotateFlipType);
				box.ToolbarCaption = "Front";
				box.ToolbarCaptionVisible = true;
				// Once made visible, the caption appears as a toolbar item whose text is the
				// caption.
				Assert.True(Tool(box, "Front").Available);
			});
		}

		[Fact]
		public void InteractiveMultiImagePictureBox_TurnsSwitchesAndRunsCustomTools()
		{
			Hosted(new InteractiveMultiImagePictureBox(), box =>
			{
				Bitmap bitonalFront = new Bitmap(100, 50), bitonalBack = new Bitmap(100, 50), grayFront = new Bitmap(100, 50), grayBack = new Bitmap(100, 50);
				var view = Find<InteractiveImageView>(box, "_imageView");
				box.ImageBitonalFront = bitonalFront;
				// With only the bitonal front set, the turn tool stays hidden.
				Assert.False(Tool(box, Properties.Resources.ToolTipTurnImage).Available);
				box.ImageBitonalBack = bitonalBack;
				box.ImageGrayscaleFront = grayFront;
				box.ImageGrayscaleBack = grayBack;
				box.ShowSelectedImage();
				// Once all four sides are set, the turn and grayscale/bitonal tools become
				// available.
				Assert.True(Tool(box, Properties.Resources.ToolTipTurnImage).Available);
				Assert.True(Tool(box, Properties.Resources.ToolTipGSBW).Available);

				Tool(box, Properties.Resources.ToolTipTurnImage).PerformClick();
				Assert.True(box.ShowBackImage);
				// Turning shows the back side of the bitonal pair.
				Assert.Same(bitonalBack, view.Image);
				bool switched = false;
				box.GrayscaleBitonalSwitched += (s, e) => switched = true;
				Tool(box, Properties.Resources.ToolTipGSBW).PerformClick();
				Assert.True(switched);
				// Switching keeps the back side and swaps it for the grayscale image.
				Assert.Same(grayBack, view.Image);

				bool printed = false;
				Assert.NotNull(box.AddCustomMenuItem("Print", "Print", SystemIcons.Information, "Print the item", (MethodInvoker)(() => printed = true)));
				// A second item with an existing key returns null instead of replacing the first.
				Assert.Null(box.AddCustomMenuItem("Print", "Again", SystemIcons.Information, "again", null));
				Tool(box, "Print").PerformClick();
				Assert.True(printed);
				box.SetCustomMenuItemEnabled("Print", false);
				Assert.False(box.GetCustomMenuItemEnabled("Print"));
				Assert.False(Tool(box, "Print").Enabled);
				// An unknown key reads as not visible rather than throwing.
				Assert.False(box.GetCustomMenuItemVisible("Unknown"));
			});
		}

		[Fact]
		public void ImageView_ScalesTheImageByZoom()
		{
			Hosted(new ImageView(), view =>
			{
				view.ImageFit = Syrinex.EvvaDex.DisplayFit.Normal;
				view.ScaleToGray = true;
				view.Image = new Bitmap(200, 100);
				view.ZoomPercent = 50;
				view.PerformLayout();
				// With Normal fit and 50% zoom, the 200x100 image scales to 100x50.
				Assert.Equal(new Size(100, 50), view.ScaledImageSize);
			});
		}

		[Fact]
		public void PictureCropBox_ShowsTheDraggedRegionScaledOnTheRight()
		{
			// Only the top-left 100x100 is blue, so a small drag near the origin should crop blue.
			var image = new Bitmap(280, 248);
			using (Graphics g = Graphics.FromImage(image))
			{
				g.Clear(Color.White);
				g.FillRectangle(Brushes.Blue, 0, 0, 100, 100);
			}
			Hosted(new PictureCropBox(), crop =>
			{
				// Undocked so the crop box keeps its own size instead of filling the form.
				crop.Dock = DockStyle.None;
				crop.Image = image;
				var original = Find<PictureBox>(crop, "origPicitureBox");
				var handlers = typeof(PictureCropBox);
				// Invokes the private mouse handlers directly, with the original picture box as
				// sender.
				Action<string, int, int> mouse = (name, x, y) => handlers.GetMethod(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
					.Invoke(crop, new object[] { original, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
				mouse("origPicitureBox_MouseDown", 10, 10);
				mouse("origPicitureBox_MouseMove", 60, 60);
				mouse("origPicitureBox_MouseUp", 60, 60);
				var cropped = (Bitmap)Find<PictureBox>(crop, "cropPictureBox").Image;
				Assert.NotNull(cropped);
				mouse("origPicitureBox_MouseDown", 200, 200);
				mouse("origPicitureBox_MouseUp", 200, 200);
				// A click at (200,200) with no movement leaves the earlier crop in place.
				Assert.Same(cropped, Find<PictureBox>(crop, "cropPictureBox").Image);
				Color centre = cropped.GetPixel(cropped.Width / 2, cropped.Height / 2);
				// The centre of the crop is blue, so the dragged region was the one copied.
				Assert.True(centre.B > 200 && centre.R < 60);
			});
		}

		[Fact]
		public void CurrencyEditor_ParsesTypedAmountsAndClears()
		{
			Hosted(new CurrencyEditor(), editor =>
			{
				long changed = -1;
				editor.AmountChanged += (s, e) => changed = editor.Amount;
				editor.Text = "$1,234.56";
				// Amount is in cents, so $1,234.56 becomes 123456, and AmountChanged saw the same
				// value.
				Assert.Equal(123456, editor.Amount);
				Assert.Equal(123456, changed);
				var keys = typeof(CurrencyEditor);
				editor.Text = "$12.34";
				editor.SelectionStart = 1;
				editor.SelectionLength = 2;
				// In $12.34 the selection covers "12", so Delete drops the dollars and leaves 34
				// cents.
				keys.GetMethod("_textBox_KeyDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(editor, new object[] { null, new KeyEventArgs(Keys.Delete) });
				Assert.Equal(34, editor.Amount);
				editor.SelectAll();
				keys.GetMethod("_textBox_KeyPress", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(editor, new object[] { null, new KeyPressEventArgs('\b') });
				// Backspace over the whole selection leaves the text empty.
				Assert.Equal("", editor.Text);
				editor.Text = "";
				Assert.Equal(0, editor.Amount);
				editor.DefaultToZero = true;
				editor.Amount = 0;
				// With DefaultToZero set, a zero amount shows text rather than a blank box.
				Assert.NotEqual("", editor.Text);
			});
		}

		[Fact]
		public void TitledPanel_PutsAddedControlsUnderItsTitle()
		{
			Hosted(new TitledPanel(), panel =>
			{
				panel.Title = "Details";
				panel.Title = null;
				// A null title reads back as an empty string.
				Assert.Equal("", panel.Title);
				var child = new Button();
				panel.Controls.Add(child);
				// Added controls are reparented into the inner control named panel, not into the
				// TitledPanel itself.
				Assert.Equal("panel", child.Parent.Name);
				Assert.Same(panel, panel.Controls.Find("title", false).Single().Parent);
			});
		}

		[Fact]
		public void UltraPropertyGrid_AndGradientHelper_PaintTheirGradients()
		{
			using (var bitmap = new Bitmap(100, 60))
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				var helper = new UltraGradientHelper { StartColor = Color.Red, EndColor = Color.Blue, Angle = System.Drawing.Drawing2D.LinearGradientMode.Horizontal };
				helper.PaintGradient(new PaintEventArgs(g, new Rectangle(0, 0, 100, 60)), 100, 60);
				// A horizontal gradient runs from red at the left edge to blue at the right.
				Assert.True(bitmap.GetPixel(1, 30).R > 200 && bitmap.GetPixel(98, 30).B > 200);

				g.Clear(Color.Black);
				var grid = new UltraPropertyGrid { Size = new Size(100, 60) };
				typeof(Control).GetMethod("OnPaintBackground", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
					.Invoke(grid, new object[] { new PaintEventArgs(g, new Rectangle(0, 0, 100, 60)) });
				// The grid's background is brighter at the top than near its middle row.
				Assert.True(bitmap.GetPixel(50, 1).GetBrightness() > bitmap.GetPixel(50, 28).GetBrightness());
			}
		}

		[Fact]
		public void FadeEffectHelper_FadesTheFormInWhenShown()
		{
			using (var form = new Form())
			{
				new FadeEffectHelper(form);
				// Construction sets opacity to zero, and by the time Show returns the form has
				// faded to fully opaque.
				Assert.Equal(0.0, form.Opacity);
				form.Show();
				Assert.True(form.Opacity >= 0.999);
			}
		}
	}
}
