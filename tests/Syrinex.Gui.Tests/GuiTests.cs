/*
 * Drives Syrinex.Gui forms and helpers without a user. Modal dialogs are answered by a WinForms
 * timer, scheduled with WhenShown before the blocking Show call. Keys are delivered by invoking
 * OnKeyDown through reflection, and child controls are located by name. The tests cover the
 * generic message box, FormLauncher's keypad handling, the About form's details toggle, text
 * measuring and drawing, the page size control and connection string building.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Syrinex.Gui.Forms;
using Syrinex.Gui.General;
using Syrinex.Gui.WinControls;
using Xunit;

namespace Syrinex.Gui.Tests
{
	public class GuiTests
	{
		/// <summary>Runs act on the first visible form of type T once a modal loop shows it.</summary>
		internal static void WhenShown<T>(Action<T> act) where T : Form
		{
			// The timer ticks on the UI thread inside the modal loop that Show starts, so act runs
			// while the dialog is open. WhenShown must therefore be called before that blocking
			// call.
			var timer = new Timer { Interval = 50 };
			timer.Tick += (s, e) =>
			{
				T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
				// Polls every 50 ms until a visible form of type T exists.
				if (form == null) return;
				// Stopped and disposed before act runs, so a later tick cannot run act a second
				// time.
				timer.Stop();
				timer.Dispose();
				act(form);
			};
			timer.Start();
		}

		/// <summary>
		/// Searches all descendants. Single throws unless exactly one control has the name.
		/// </summary>
		static Control Find(Control parent, string name) => parent.Controls.Find(name, true).Single();

		[Fact]
		public void GenericMessageBox_CheckBoxOverload_ReturnsClickedButtonAndNoPromptRequest()
		{
			WhenShown<GenericMessageBoxForm>(f =>
			{
				Assert.Equal("Title", f.Text);
				Assert.Equal("Delete it?", Find(f, "messageLabel").Text);
				((CheckBox)Find(f, "checkBox")).Checked = true;
				((Button)Find(f, "NoButton")).PerformClick();
			});
			// Blocks until the scripted click closes the dialog. The check box arguments select
			// the overload that shows the check box.
			DialogResult result = GenericMessageBox.Show(null, "Delete it?", "Title", MessageBoxButtons.YesNo, MessageBoxIcon.Question, true, "Don't ask again");

			Assert.Equal(DialogResult.No, result);
			// RequestNoPrompt is static and records that the box was ticked before No was clicked.
			Assert.True(GenericMessageBox.RequestNoPrompt);

			// A message-only box has OK as its accept button.
			WhenShown<GenericMessageBoxForm>(f => ((Button)f.AcceptButton).PerformClick());
			Assert.Equal(DialogResult.OK, GenericMessageBox.Show("Done"));
		}

		[Fact]
		public void GenericMessageBoxForm_DefaultButtonAndCancelFollowTheButtons()
		{
			// Button2 of YesNoCancel is No, so No becomes the accept button, while Cancel stays
			// the cancel button.
			var form = new GenericMessageBoxForm("m", "c", MessageBoxButtons.YesNoCancel, MessageBoxIcon.None, false, "", MessageBoxDefaultButton.Button2);
			Assert.Equal(DialogResult.No, ((Button)form.AcceptButton).DialogResult);
			Assert.Equal(DialogResult.Cancel, ((Button)form.CancelButton).DialogResult);
			Assert.False(form.RequestNoPrompt);
		}

		/// <summary>Hands a key to the form as its message loop would (SendKeys has no active X window to reach under Xvfb).</summary>
		static bool PressKey(Form form, Keys key)
		{
			var args = new KeyEventArgs(key);
			// Calls the protected Control.OnKeyDown, which raises KeyDown so FormLauncher can see
			// the key. Handled then reports whether the key was consumed.
			typeof(Control).GetMethod("OnKeyDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(form, new object[] { args });
			return args.Handled;
		}

		[Fact]
		public void FormLauncher_TakesKeypadPlusAndMinusWhileTheDialogIsOpenUnlessAKeyDownHandlerCancels()
		{
			var form = new Form();
			// letter and cancelled start true, so the later asserts pass only if the callback
			// actually ran and cleared them.
			bool plus = false, minus = false, letter = true, cancelled = true;
			System.ComponentModel.CancelEventHandler cancel = (s, e) => e.Cancel = true;
			WhenShown<Form>(f =>
			{
				plus = PressKey(f, Keys.Add);
				minus = PressKey(f, Keys.Subtract);
				letter = PressKey(f, Keys.A);
				// A KeyDown subscriber that sets Cancel stops FormLauncher from consuming the key.
				FormLauncher.KeyDown += cancel;
				cancelled = PressKey(f, Keys.Add);
				FormLauncher.KeyDown -= cancel;
				f.DialogResult = DialogResult.OK;
			});
			// Enabled is static, and the finally turns it off again so other tests are unaffected.
			FormLauncher.Enabled = true;
			try
			{
				Assert.Equal(DialogResult.OK, FormLauncher.ShowDialog(form));
			}
			finally
			{
				FormLauncher.Enabled = false;
			}
			Assert.True(plus && minus);
			Assert.False(letter);
			Assert.False(cancelled);
			// Once ShowDialog has returned, keypad plus on the same form is no longer handled.
			Assert.False(PressKey(form, Keys.Add));
		}

		[Fact]
		public void AboutForm_ShowsAssemblyDetailsAndGrowsWhenDetailsAreShown()
		{
			using (var form = new AboutForm(typeof(AboutForm), new Bitmap(300, 100)))
			{
				form.DetailsButtonLocation = ButtonLocation.LowerRight;
				form.Show();
				Assert.Contains("Product: Syrinex.Gui", form.AboutText);
				// The client height equals the 100-pixel bitmap height while details are hidden.
				Assert.Equal(100, form.ClientSize.Height);
				int height = form.Height;
				((Button)form.Controls.Find("_detailsButton", false).Single()).PerformClick();
				// The click grows the form by exactly DEFAULT_DETAILS_HEIGHT and relabels the
				// button.
				Assert.Equal(height + AboutForm.DEFAULT_DETAILS_HEIGHT, form.Height);
				Assert.Equal("Hide Details", form.Controls.Find("_detailsButton", false).Single().Text);
				Assert.NotNull(form.Icon);
			}
		}

		[Fact]
		public void TextUtil_MeasuresAndDrawsTextInTheGivenColour()
		{
			using (var font = new Font(FontFamily.GenericSansSerif, 12))
			using (var bitmap = new Bitmap(200, 40))
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				// A null Graphics is accepted. The width must stay within 12 pixels of GDI+
				// MeasureString and the height within 6.
				Size size = TextUtil.GetTextSize(null, "Hello world", font);
				SizeF expected = g.MeasureString("Hello world", font);
				Assert.InRange(size.Width, (int)expected.Width - 12, (int)expected.Width + 12);
				Assert.InRange(size.Height, (int)expected.Height - 6, (int)expected.Height + 6);
				Assert.True(TextUtil.GetTextSize(g, "Hello world, longer", font).Width > size.Width);

				g.Clear(Color.White);
				TextUtil.DrawText(g, "Hello world", font, new Rectangle(0, 0, 200, 40), Color.Red);
				g.Flush();
				// Scans until any strongly red pixel turns up, which shows the given colour was
				// used.
				bool red = false;
				for (int x = 0; x < 200 && !red; x++)
					for (int y = 0; y < 40 && !red; y++)
					{
						Color c = bitmap.GetPixel(x, y);
						red = c.R > 200 && c.G < 60 && c.B < 60;
					}
				Assert.True(red);
			}
		}

		[Fact]
		public void PageSizeControl_ReadsTheCheckedSizeAndCustomSize()
		{
			using (var control = new PageSizeControl())
			{
				// A3 is the control's initial selection.
				Assert.Equal(PageSize.A3, control.PageSize);
				control.PageSize = PageSize.Letter;
				Assert.Equal(PageSize.Letter, control.PageSize);
				((RadioButton)control.Controls.Find("legalRadioButton", true).Single()).Checked = true;
				Assert.Equal(PageSize.Legal, control.PageSize);
				// Text typed into the custom boxes becomes CustomSize, width first, then height.
				Find(control, "custWidthBox").Text = "210";
				Find(control, "custHeightBox").Text = "297";
				Assert.Equal(new Size(210, 297), control.CustomSize);
			}
		}

		[Fact]
		public void SQLConnectionInfo_BuildsTrustedOrSqlLoginConnectionString()
		{
			Assert.Equal("Data Source=srv;Integrated Security=SSPI", new SQLConnectionInfo("srv", "u", "p", true).ToString());
			// The copy constructor carries every field over. The false flag switches to a SQL
			// login with user and password.
			Assert.Equal("Data Source=srv;User ID=u;Password=p", new SQLConnectionInfo(new SQLConnectionInfo("srv", "u", "p", false)).ToString());
			// IVConnectionInfo has no server, so its string starts with the separator.
			Assert.Equal(";User ID=u;Password=p", new IVConnectionInfo("u", "p").ToString());
		}
	}
}
