using System;
using System.Drawing;
using System.ComponentModel;
using Infragistics.Win;
using Infragistics.Win.Misc;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;

namespace Syrinex.Gui.Ultra.Controls
{
	/// <summary>
	/// A panel with a caption bar docked on top; controls added to it go into the inner scrolling
	/// panel under the caption.
	/// </summary>
	public class TitledPanel : System.Windows.Forms.UserControl
	{
		#region Constructors
		public TitledPanel()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		#endregion

		#region Cleanup
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Public Properties
		[Category("Appearance")]
		public Infragistics.Win.AppearanceBase Appearance
		{ 
			// Exposes the caption's appearance object itself, so changes to it restyle the caption
			// directly.
			get { return title.Appearance ; }
		}
		#endregion

		#region Protected Properties
		[Category("Appearance")]
		protected System.Windows.Forms.Panel Panel
		{ 
			get { return panel ; }
		}
		#endregion

		#region Public Properties
		[Category("Appearance")]
		public String Title 
		{ 
			get { return this.title.Text ; }
			set { 
				// Null becomes an empty caption instead of being passed to the label.
				if(value != null) 
					this.title.Text	= value ; 
				else 
					this.title.Text	= String.Empty ;
			}
		}
		#endregion

		#region Windows.Forms.UserControl override 메서드
		// added child for panel
		protected override void OnControlAdded(ControlEventArgs e)
		{
			// The inner panel itself must stay a direct child, or it would be moved into itself; the
			// caption also stays a direct child so it remains docked above the panel.
			if (e.Control == this.Panel || e.Control == this.title)
				return;

			// Adding to the inner panel removes the control from this control's own collection, so
			// only the panel keeps it.
			this.Panel.Controls.Add(e.Control);
			base.OnControlAdded(e);
		}

		protected override void OnControlRemoved(ControlEventArgs e)
		{
			// Skips the inner panel so removing it does not try to remove it from itself.
			if (e.Control == this.Panel)
				return;

			this.Panel.Controls.Remove(e.Control);
			base.OnControlRemoved(e);
		}
		#endregion

		#region Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();

			this.panel = new System.Windows.Forms.Panel();
			this.title = new Infragistics.Win.Misc.UltraLabel();
			this.SuspendLayout();
			// 
			// panel
			// 
			this.panel.AutoScroll = true;
			this.panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel.Location = new System.Drawing.Point(0, 23);
			this.panel.Name = "panel";
			this.panel.Size = new System.Drawing.Size(776, 721);
			this.panel.TabIndex = 0;
			// 
			// title
			// 
			appearance1.BackColor = System.Drawing.SystemColors.ControlLightLight;
			appearance1.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			appearance1.TextVAlign = Infragistics.Win.VAlign.Middle;
			this.title.Appearance = appearance1;
			this.title.Dock = System.Windows.Forms.DockStyle.Top;
			this.title.Location = new System.Drawing.Point(0, 0);
			this.title.Name = "title";
			this.title.Size = new System.Drawing.Size(776, 23);
			this.title.TabIndex = 1;

			// 
			// TitledPanel
			// 
			this.Controls.Add(this.panel);
			this.Controls.Add(this.title);
			this.Name = "TitledPanel";
			this.Size = new System.Drawing.Size(776, 744);
			this.ResumeLayout(false);
		}
		#endregion

		#region Fields
		private System.Windows.Forms.Panel panel;
		private Infragistics.Win.Misc.UltraLabel title;
		private System.ComponentModel.Container components = null;
		#endregion
	}
}
