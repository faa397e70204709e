using System;
using System.Drawing;
using System.Windows.Forms;

namespace Syrinex.Install.Gui.Forms
{
	/// <summary>
	/// Options of the credential prompt; the values are those of the Windows credential dialog's flags.
	/// </summary>
	[Flags]
	public enum UserCredentialsDialogFlags
	{
		None = 0,
		AlwaysShowUI = 0x80,
		ExpectConfirmation = 0x20000,
		GenericCredentials = 0x40000,
	}

	/// <summary>
	/// The prompt for a Windows account that UserCredentialsForm shows: a caption, a message, and user name and password
	/// boxes. A user name written as DOMAIN\user gives Domain and User; without a domain, Domain is this machine's name.
	/// The check of the account is UserCredentialsForm's.
	/// </summary>
	public class UserCredentialsDialog : Form
	{
		private Label labelMessage = new Label { Dock = DockStyle.Top, Height = 40 };
		private TextBox textUser = new TextBox { Name = "textUser", Dock = DockStyle.Top };
		private TextBox textPassword = new TextBox { Name = "textPassword", Dock = DockStyle.Top, UseSystemPasswordChar = true };

		public UserCredentialsDialog()
		{
			Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
			Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
			Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 28 };
			buttons.Controls.AddRange(new Control[] { ok, cancel });
			Controls.AddRange(new Control[] { buttons, textPassword, new Label { Text = "Password", Dock = DockStyle.Top },
				textUser, new Label { Text = "User name", Dock = DockStyle.Top }, labelMessage });
			AcceptButton = ok;
			CancelButton = cancel;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(320, 170);
			Padding = new Padding(8);
		}

		public string Caption
		{
			get { return Text; }
			set { Text = value; }
		}

		public string Message
		{
			get { return labelMessage.Text; }
			set { labelMessage.Text = value; }
		}

		public UserCredentialsDialogFlags Flags { get; set; }

		public string Domain
		{
			get
			{
				int slash = textUser.Text.IndexOf('\\');
				return slash < 0 ? Environment.MachineName : textUser.Text.Substring(0, slash);
			}
		}

		public string User
		{
			get { return textUser.Text.Substring(textUser.Text.IndexOf('\\') + 1); }
		}

		public string PasswordToString()
		{
			return textPassword.Text;
		}
	}
}
