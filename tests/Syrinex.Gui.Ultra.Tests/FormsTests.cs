/*
 * Tests the login, password, MFA error, splash and browser forms with a real message loop.
 * ShowDialog blocks, so each test first arms WhenShown, whose WinForms timer ticks inside the
 * modal loop, finds the form among Application.OpenForms, fills or clicks its controls and closes
 * it. SplashForm runs on its own thread, so its controls are read through Invoke in OnSplash, and
 * WaitForSplash waits until its handle exists. Screenshots copy from the screen into the output
 * folder.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Syrinex.Gui.Ultra.Forms;
using Syrinex.Gui.Ultra.Properties;
using Xunit;

namespace Syrinex.Gui.Ultra.Tests
{
	public class FormsTests
	{
		/// <summary>Runs act on the first visible form of type T that matches, once a modal loop shows it.</summary>
		internal static void WhenShown<T>(Action<T> act, Func<T, bool> match = null) where T : Form
		{
			// A WinForms Timer raises Tick on the thread that runs the message loop, so the
			// callback can touch forms directly while ShowDialog is waiting.
			var timer = new System.Windows.Forms.Timer { Interval = 50 };
			timer.Tick += (s, e) =>
			{
				T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && (match == null || match(f)));
				if (form == null) return;
				// The timer is stopped and disposed before act runs, so act runs once even if it
				// starts another modal loop.
				timer.Stop();
				timer.Dispose();
				act(form);
			};
			timer.Start();
		}

		/// <summary>
		/// Searches all nested controls, and Single throws unless exactly one control has the name.
		/// </summary>
		internal static T Find<T>(Control parent, string name) where T : Control => (T)parent.Controls.Find(name, true).Single();

		/// <summary>Saves what the screen shows of the form into the test output folder.</summary>
		internal static string Screenshot(Form form, string name)
		{
			// Pumps messages for about 300 ms so the form has painted before the screen is copied.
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

		static void ClickMessageBox(DialogResult button, string title)
		{
			// Matches any visible Form whose Text equals the title, and setting DialogResult
			// closes that modal form with the chosen button.
			WhenShown<Form>(f => f.DialogResult = button, f => f.Text == title);
		}

		[Fact]
		public void LoginForm_TakesUserPasswordAndCompanyIdAndShowsItsTextsAndImages()
		{
			string shot = null;
			using (var form = new LoginForm { MessageLabel = "Please log in", NoticeText = "Authorised users only.", CompanyID = "" })
			{
				form.Image = Resources.Information;
				WhenShown<LoginForm>(f =>
				{
					Assert.Equal(Resources.LabelPassword, Find<Control>(f, "passwordLabel").Text);
					Assert.False(Find<Control>(f, "newPasswordBox").Visible);
					Find<Control>(f, "companyIDbox").Text = "ACME";
					Find<Control>(f, "usernameBox").Text = "alice";
					Find<Control>(f, "passwordBox").Text = "secret";
					// The screenshot is taken before the accept click, while the dialog is still
					// showing the entered values.
					shot = Screenshot(f, "LoginForm");
					((Button)f.AcceptButton).PerformClick();
				});
				// On OK the form exposes the entered values, and CompanyID takes the typed value
				// in place of the empty one it was given.
				Assert.Equal(DialogResult.OK, form.ShowDialog());
				Assert.Equal("alice", form.Username);
				Assert.Equal("secret", form.Password);
				Assert.Equal("ACME", form.CompanyID);
				Assert.True(new FileInfo(shot).Length > 0);
			}
		}

		[Fact]
		public void LoginForm_CancelAndPasswordExpiryPrompts()
		{
			using (var form = new LoginForm())
			{
				WhenShown<LoginForm>(f => ((Button)f.CancelButton).PerformClick());
				Assert.Equal(DialogResult.Cancel, form.ShowDialog());

				// Each prompt is armed before the call that shows it, because that call blocks
				// until the prompt closes.
				ClickMessageBox(DialogResult.Yes, Resources.TitlePasswordExpiring);
				// Answering Yes returns true and answering No returns false.
				Assert.True(form.ShowPasswordExpirationWarning(3));
				ClickMessageBox(DialogResult.No, Resources.TitlePasswordExpiring);
				Assert.False(form.ShowPasswordExpirationWarning(0));
				ClickMessageBox(DialogResult.OK, Resources.TitlePasswordExpired);
				form.ShowPasswordExpiredMessage("reused password");
			}
		}

		[Fact]
		public void ChangePasswordForm_FixesTheUserAndTakesTheNewPassword()
		{
			using (var form = new ChangePasswordForm("bob"))
			{
				WhenShown<ChangePasswordForm>(f =>
				{
					var user = Find<TextBox>(f, "usernameBox");
					// The user name given to the constructor is shown read-only, and the
					// new-password box, hidden on the login form, is visible here.
					Assert.True(user.ReadOnly);
					Assert.True(Find<Control>(f, "newPasswordBox").Visible);
					Assert.Equal(Resources.LabelOldPassword, Find<Control>(f, "passwordLabel").Text);
					Find<Control>(f, "passwordBox").Text = "old";
					Find<Control>(f, "newPasswordBox").Text = "new1";
					Find<Control>(f, "confirmPasswordBox").Text = "new1";
					Find<Control>(f, "EmailBox").Text = "bob@example.org";
					((Button)f.AcceptButton).PerformClick();
				});
				Assert.Equal(DialogResult.OK, form.ShowDialog());
				Assert.Equal(Resources.TitleChangePassword, form.Text);
				Assert.Equal("bob", form.Username);
				Assert.Equal("old", form.Password);
				Assert.Equal("new1", form.NewPassword);
				Assert.Equal("new1", form.ConfirmNewPassword);
				Assert.Equal("bob@example.org", form.Email);
			}
		}

		[Fact]
		public void MfaLoginErrorForm_ShowsTheMessageAndClosesWithOk()
		{
			var form = new MfaLoginErrorForm();
			// Before any message is set, the box already holds default text that starts with
			// "Sign-in failed".
			Assert.StartsWith("Sign-in failed", Find<TextBox>(form, "txtMFaError").Text);
			form.MfaLoginErrorMessage = "Code rejected.";
			form.MfaApplicationUrl = "http://localhost/enroll";
			string shown = null;
			WhenShown<MfaLoginErrorForm>(f =>
			{
				shown = Find<TextBox>(f, "txtMFaError").Text;
				Find<Button>(f, "okButton").PerformClick();
			});
			Assert.Equal(DialogResult.OK, form.ShowDialog());
			// The message set before ShowDialog replaces the default text.
			Assert.Equal("Code rejected.", shown);
		}

		/// <summary>
		/// Invoke runs read on the splash form's own thread and returns its result, which is cast
		/// back to T.
		/// </summary>
		static T OnSplash<T>(Func<SplashForm, T> read) => (T)SplashForm.Current.Invoke(new Func<T>(() => read(SplashForm.Current)));

		static void WaitForSplash()
		{
			// Polls at most 200 times at 50 ms, about 10 seconds, until the form exists and has a
			// handle, then waits 300 ms more for it to settle.
			for (int i = 0; i < 200 && (SplashForm.Current == null || !SplashForm.Current.IsHandleCreated); i++) Thread.Sleep(50);
			Thread.Sleep(300);
		}

		[Fact]
		public void SplashForm_ShowsImageMessageAndProgressOnItsOwnThread()
		{
			SplashForm.Message = "Loading data";
			SplashForm.ShowSplashForm();
			WaitForSplash();
			SplashForm form = SplashForm.Current;
			try
			{
				SplashForm.Max = 10;
				SplashForm.Progress = 4;
				// A Progress above Max shows as Max, so 15 with a maximum of 10 leaves the bar at
				// 10.
				SplashForm.Progress = 15;
				// Waits so the property changes have reached the splash form before they are read.
				Thread.Sleep(600);
				// The label shows the message with a leading space.
				Assert.Equal(" Loading data", OnSplash(f => Find<Control>(f, "_messageLabel").Text));
				Assert.Equal(10, OnSplash(f => Find<ProgressBar>(f, "_progressBar").Value));
				Assert.Equal(192, OnSplash(f => f.Height));
				string shot = OnSplash(f => Screenshot(f, "SplashForm"));
				Assert.True(new FileInfo(shot).Length > 0);
			}
			finally
			{
				// The finally block closes the splash even when an assertion fails, so it cannot
				// stay open into later tests.
				SplashForm.CloseForm();
			}
			Assert.True(form.IsDisposed);
			Assert.False(SplashForm.IsVisible);
		}

		[Fact]
		public void SplashForm_ClosesRightAfterShowAndOnItsOwnThread()
		{
			SplashForm.ShowSplashForm();
			// CloseForm is called before the splash thread has created the form, and one second
			// later the splash must not be visible.
			SplashForm.CloseForm();
			Thread.Sleep(1000);
			Assert.False(SplashForm.IsVisible);

			SplashForm.ShowSplashForm();
			WaitForSplash();
			SplashForm form = SplashForm.Current;
			// Here CloseForm runs on the splash form's own thread, then the test polls for up to
			// about 5 seconds.
			form.BeginInvoke(new MethodInvoker(SplashForm.CloseForm));
			for (int i = 0; i < 100 && SplashForm.IsVisible; i++) Thread.Sleep(50);
			Assert.True(form.IsDisposed);
			Assert.False(SplashForm.IsVisible);
		}

		[Fact]
		public void WebBrowserForm_OpensWithTheAddressInItsTitle()
		{
			using (var form = new WebBrowserForm())
			{
				form.Show();
				form.Url = "about:blank";
				Application.DoEvents();
				// Setting Url also puts the address in the window title.
				Assert.Equal("about:blank", form.Text);
				Assert.True(form.Opacity > 0.99);
			}
		}
	}
}
