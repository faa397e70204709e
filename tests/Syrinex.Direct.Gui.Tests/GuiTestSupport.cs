using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Syrinex.Direct.Imaging;
using Syrinex.EvvaDex;

namespace Syrinex.Direct.Gui.Tests
{
	/// <summary>Runs, items with images made here, and what the tests need to drive forms.</summary>
	internal static class GuiTestSupport
	{
		/// <summary>A run with one debit item per amount; each item's front is width x 100 pixels and its back width x 50.</summary>
		internal static CaptureRun Run(params double[] amounts)
		{
			var run = new CaptureRun { ProcessingDate = DateTime.Today };
			string folder = Path.Combine(Path.GetTempPath(), "SyrinexDirectGuiTests", Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			var provider = new LocalFileImageProvider(run) { BaseDirectory = folder };
			for (int i = 0; i < amounts.Length; i++)
			{
				var item = new PhysicalItem(AmountType.Debit) { Amount = new Currency(amounts[i]), CaptureSequence = i + 1, ImageProvider = provider };
				foreach (var side in new[] { Tuple.Create(ImageType.FrontGrayscale, 100), Tuple.Create(ImageType.BackGrayscale, 50) })
				{
					string file = Path.Combine(folder, Guid.NewGuid() + ".png");
					using (var image = new Bitmap(200 + 10 * i, side.Item2))
					{
						using (Graphics g = Graphics.FromImage(image)) g.Clear(Color.LightYellow);
						image.Save(file, ImageFormat.Png);
					}
					provider.AttachImageFile(side.Item1, item, file);
				}
				run.Items.Add(item);
			}
			return run;
		}

		/// <summary>Shows the control alone in a form and runs the test on it.</summary>
		internal static void Hosted<T>(T control, Action<T> test) where T : Control
		{
			using (var form = new Form { ClientSize = new Size(700, 500) })
			{
				control.Dock = DockStyle.Fill;
				form.Controls.Add(control);
				form.Show();
				Application.DoEvents();
				test(control);
			}
		}

		internal static T Find<T>(Control parent, string name) where T : Control => (T)parent.Controls.Find(name, true).Single();

		internal static ToolStripItem Tool(Control parent, string name) =>
			parent.Controls.Find("itemToolStrip", true).OfType<ToolStrip>().First().Items[name];

		/// <summary>Runs act on the first visible form of type T once a modal loop shows it.</summary>
		internal static void WhenShown<T>(Action<T> act) where T : Form
		{
			var timer = new System.Windows.Forms.Timer { Interval = 50 };
			timer.Tick += (s, e) =>
			{
				T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
				if (form == null) return;
				timer.Stop();
				timer.Dispose();
				act(form);
			};
			timer.Start();
		}

		/// <summary>Saves what the screen shows of the form into the test output folder.</summary>
		internal static string Screenshot(Form form, string name)
		{
			for (int i = 0; i < 10; i++) { Application.DoEvents(); Thread.Sleep(30); }
			form.Refresh();
			using (var bitmap = new Bitmap(form.Width, form.Height))
			{
				using (Graphics g = Graphics.FromImage(bitmap))
					g.CopyFromScreen(form.Location, Point.Empty, form.Size);
				string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name + ".png");
				bitmap.Save(path, ImageFormat.Png);
				return path;
			}
		}
	}
}
