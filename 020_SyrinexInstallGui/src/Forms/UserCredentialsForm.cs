/*
 * Prompts for a user name, password and domain through a credentials dialog, reopening it until
 * the entered values pass validation or the user cancels. Constructors set the caption, message
 * and default flags, taking the text either from a control resource or from arguments. ShowForm
 * drives the prompt loop, and the properties read the dialog's last entered values.
 */
using System;
using Syrinex.Gui.Wizard.Resources;
using System.Windows.Forms;

namespace Syrinex.Install.Gui.Forms
{
	public class UserCredentialsForm : IDisposable
	{

		#region Fields

		private bool _isValidated = false;

		private UserCredentialsDialog _dialog = new UserCredentialsDialog();

		#endregion Fields

		#region Constructors

		public UserCredentialsForm()
		{
			// Caption and message come from the resource entry keyed by
			// ResourceSettings.ControlName.
			ControlResource crsc = Resource.GetControlResource(Forms.UserCredentialsForm.ResourceSettings.ControlName);
			InitUserCredentialsForm(crsc.Description, crsc.Title);
		}

		public UserCredentialsForm(string message, string caption)
		{
			InitUserCredentialsForm(message, caption);
		}

		#endregion Constructors

		#region Methods

		private void InitUserCredentialsForm(string message, string caption)
		{
			_dialog.Caption = caption;
			_dialog.Message = message;
			// These are the default flags; CustomFlags can replace them before ShowForm is called.
			_dialog.Flags = UserCredentialsDialogFlags.AlwaysShowUI |
				UserCredentialsDialogFlags.ExpectConfirmation |
				UserCredentialsDialogFlags.GenericCredentials;
		}

		#endregion Methods

		#region Properties

		public string DomainedUser
		{
			get
			{
				// Domain "CORP" and user "admin" give "CORP\admin".
				return string.Format("{0}\\{1}", Domain, Username);
			}
		}

		public string Domain
		{
			get
			{
				return _dialog.Domain;
			}
		}

		public string Username
		{
			get
			{
				return _dialog.User;
			}
		}

		public string Password
		{
			get
			{
				return _dialog.PasswordToString();
			}
		}

		public bool IsValidated
		{
			get
			{
				return _isValidated;
			}
		}

		public UserCredentialsDialogFlags CustomFlags
		{
			get
			{
				return _dialog.Flags;
			}
			set
			{
				_dialog.Flags = value;
			}
		}

		#endregion Properties

		#region Methods

		public bool ShowForm()
		{
			// The reset keeps an earlier success from surviving a later cancel.
			_isValidated = false;
			while (!_isValidated)
			{
				// Any result other than OK, such as cancel, leaves the loop and returns false.
				if (_dialog.ShowDialog() == DialogResult.OK)
				{
					// Each OK is checked here; on failure a warning is shown and the dialog
					// reopens.
					_isValidated = Utility.ValidateCredentials(Username, Password, Domain);
					if (!_isValidated)
					{
						MessageBox.Show("Please enter a valid user name and password.", "Invalid Credentials",
							MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				}
				else
					break;
			}
			return _isValidated;
		}

		#endregion Methods

		#region IDisposable Members

		public void Dispose()
		{
			if (_dialog != null)
			{
				_dialog.Dispose();
				// Setting the field to null makes a second Dispose call do nothing.
				_dialog = null;
			}
		}

		#endregion IDisposable Members

		#region Nested Types

		internal static class ResourceSettings
		{
			public const string ControlName = "UserCredentialsForm";
		}

		#endregion Nested Types

	}
}
