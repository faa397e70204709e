using System;
using System.Windows.Forms;

namespace Syrinex.Direct.Gui.Forms
{
	/// <summary>
	/// A form whose resizing and first window state follow the branch's display properties.
	/// </summary>
	public class FormWithDisplayProperties : Form
	{
		/// <summary>
		/// False fixes the form's border, so it cannot be resized.
		/// </summary>
		public bool AllowResizeCaptureForm
		{
			get { return FormBorderStyle == FormBorderStyle.Sizable; }
			set { FormBorderStyle = value ? FormBorderStyle.Sizable : FormBorderStyle.FixedDialog; }
		}

		/// <summary>
		/// True shows the form maximized each time it loads.
		/// </summary>
		public bool InitialStateAsMaximized { get; set; }

		protected override void OnLoad(EventArgs e)
		{
			if (InitialStateAsMaximized) WindowState = FormWindowState.Maximized;
			base.OnLoad(e);
		}
	}
}
