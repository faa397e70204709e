/*
 * Builds a message-box dialog in code rather than through MessageBox. It sets the layout by hand:
 * an optional system icon, a label that wraps, an optional check box, and a row of right-aligned
 * buttons. Each button's DialogResult closes the form with that result. A caller shows the form,
 * reads the returned result, and then reads RequestNoPrompt.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Syrinex.Gui.Forms
{
	/// <summary>
	/// Message box form behind GenericMessageBox: message, caption, the buttons and icon of MessageBox, and an
	/// optional "don't ask again" check box whose state is read back through RequestNoPrompt.
	/// </summary>
	public class GenericMessageBoxForm : Form
	{
		private CheckBox _checkBox;
		private Button _defaultButton;

		public GenericMessageBoxForm(string message, string caption, MessageBoxButtons buttons, MessageBoxIcon icon,
			bool showCheckBoxMessage, string checkBoxMessage)
			: this(message, caption, buttons, icon, showCheckBoxMessage, checkBoxMessage, MessageBoxDefaultButton.Button1)
		{
		}

		public GenericMessageBoxForm(string message, string caption, MessageBoxButtons buttons, MessageBoxIcon icon,
			bool showCheckBoxMessage, string checkBoxMessage, MessageBoxDefaultButton defaultButton)
		{
			Text = caption;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MaximizeBox = MinimizeBox = ShowInTaskbar = false;
			KeyPreview = true;

			Icon systemIcon = GetIcon(icon);
			// Without an icon, text starts 12 px from the left edge; with one, the 32 px icon at x
			// 12 pushes text to 56 (12 + 32 + 12).
			int left = 12;
			if (systemIcon != null)
			{
				Controls.Add(new PictureBox { Image = systemIcon.ToBitmap(), Location = new Point(12, 12), Size = new Size(32, 32) });
				left = 56;
			}
			// A maximum width of 400 with height 0 makes the auto-sized label wrap at 400 px and
			// grow downward as needed.
			Label label = new Label { Text = message, Location = new Point(left, 12), AutoSize = true, MaximumSize = new Size(400, 0), Name = "messageLabel" };
			Controls.Add(label);
			// The next row starts 12 px below the taller of the icon (bottom 44) and the label; a
			// label ending at 30 gives y 56.
			int y = Math.Max(44, label.Bottom) + 12;

			if (showCheckBoxMessage)
			{
				_checkBox = new CheckBox { Text = checkBoxMessage, Location = new Point(left, y), AutoSize = true, Name = "checkBox" };
				Controls.Add(_checkBox);
				y = _checkBox.Bottom + 8;
			}

			DialogResult[] results = GetResults(buttons);
			// Each button takes an 81 px slot (75 wide plus a 6 px gap). Three buttons need 255
			// px, unless the label's right edge plus 12 is wider.
			int width = Math.Max(label.Right + 12, results.Length * 81 + 12);
			for (int i = 0; i < results.Length; i++)
			{
				// The button text is the result's enum name, such as "Yes", and its Name becomes
				// "YesButton".
				Button button = new Button { Text = results[i].ToString(), DialogResult = results[i], Size = new Size(75, 23), Name = results[i] + "Button" };
				// Buttons are right-aligned. With width 255 and three buttons, they land at x 12,
				// 93 and 174.
				button.Location = new Point(width - (results.Length - i) * 81, y);
				Controls.Add(button);
				// MessageBoxDefaultButton values are 0, 0x100 and 0x200, so dividing gives index
				// 0, 1 or 2. Button 0 is always set first, so it stays the default when the index
				// is past the last button.
				if (i == (int)defaultButton / 0x100 || i == 0)
				{
					_defaultButton = button;
					AcceptButton = button;
				}
				// Escape maps to the Cancel button, or to the only button of a one-button box.
				if (results[i] == DialogResult.Cancel || results.Length == 1)
				{
					CancelButton = button;
				}
			}
			// The extra 35 px is the 23 px button row plus a 12 px bottom margin.
			ClientSize = new Size(width, y + 35);
		}

		/// <summary>
		/// True when the check box was shown and ticked.
		/// </summary>
		public bool RequestNoPrompt
		{
			get { return _checkBox != null && _checkBox.Checked; }
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			// Focus is set once the form is shown, because focusing a control before that has no
			// effect. _defaultButton is never null, as button 0 is always assigned.
			_defaultButton.Focus();
		}

		private static DialogResult[] GetResults(MessageBoxButtons buttons)
		{
			switch (buttons)
			{
				case MessageBoxButtons.OKCancel: return new[] { DialogResult.OK, DialogResult.Cancel };
				case MessageBoxButtons.AbortRetryIgnore: return new[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore };
				case MessageBoxButtons.YesNoCancel: return new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
				case MessageBoxButtons.YesNo: return new[] { DialogResult.Yes, DialogResult.No };
				case MessageBoxButtons.RetryCancel: return new[] { DialogResult.Retry, DialogResult.Cancel };
				// MessageBoxButtons.OK and any unlisted value give a single OK button.
				default: return new[] { DialogResult.OK };
			}
		}

		private static Icon GetIcon(MessageBoxIcon icon)
		{
			switch (icon)
			{
				case MessageBoxIcon.Error: return SystemIcons.Error;
				case MessageBoxIcon.Question: return SystemIcons.Question;
				case MessageBoxIcon.Warning: return SystemIcons.Warning;
				case MessageBoxIcon.Information: return SystemIcons.Information;
				// Hand, Stop, Exclamation and Asterisk share values with the listed icons, so they
				// map too. Any other value, such as None, gives no picture.
				default: return null;
			}
		}
	}

	/// <summary>
	/// Where AboutForm places its details button on the picture.
	/// </summary>
	public enum ButtonLocation
	{
		None,
		LowerLeft,
		LowerRight,
		UpperLeft,
		UpperRight
	}
}
