using System.Windows.Forms;
using System.Drawing;

namespace Syrinex.Gui.Ultra.Forms
{
	/// <summary>
	/// A form that displays a web page.
	/// </summary>
	public class WebBrowserForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.WebBrowser _webBrowser;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;

		public WebBrowserForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			Syrinex.Gui.Ultra.Helpers.FadeEffectHelper fader = new Syrinex.Gui.Ultra.Helpers.FadeEffectHelper(this);
		}

		/// <summary>
		/// The title bar shows the address. The getter returns Text, so it gives back the last
		/// value set, not the page the browser may have moved on to.
		/// </summary>
		public string Url
		{
			get { return this.Text; }
			set 
			{
				this.Text = value; 
             
				// Navigate only starts the load and returns before the page has arrived.
				_webBrowser.Navigate(value);
				
			}
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WebBrowserForm));
            this._webBrowser = new System.Windows.Forms.WebBrowser();
            this.SuspendLayout();
            // 
            // _webBrowser
            // 
            this._webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this._webBrowser.Location = new System.Drawing.Point(0, 0);
            this._webBrowser.Size = new System.Drawing.Size(664, 566);
            this._webBrowser.TabIndex = 0;
            // 
            // WebBrowserForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(664, 566);
            this.Controls.Add(this._webBrowser);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "WebBrowserForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "WebBrowserForm";
            this.ResumeLayout(false);

		}
		#endregion
	}
}
