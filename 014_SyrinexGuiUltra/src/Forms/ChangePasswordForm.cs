/*
 * Shows the login form with its change-password fields on and its own title, optionally fixing the
 * user name.
 */
namespace Syrinex.Gui.Ultra.Forms {
	using Syrinex.Gui.Ultra.Properties;

	public class ChangePasswordForm : LoginForm {
		private System.ComponentModel.IContainer components;

		public ChangePasswordForm() : this(null) { }

		public ChangePasswordForm(string userName) {
			InitializeComponent();
			ShowChangePasswordFields = true;
			
			Text = Resources.TitleChangePassword;
			// Null or empty leaves the box editable; otherwise it is filled, locked and skipped
			// when tabbing.
			if(!string.IsNullOrEmpty(userName)) {
				usernameBox.Text = userName;
				usernameBox.ReadOnly = true;
				usernameBox.TabStop = false;
			}
		}

		protected override void Dispose(bool disposing) {
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.SuspendLayout();
			// 
			// ChangePasswordForm
			// 
			ClientSize = new System.Drawing.Size(280, 206);
			this.Name = "ChangePasswordForm";
			this.ResumeLayout(false);

		}
	}
}
