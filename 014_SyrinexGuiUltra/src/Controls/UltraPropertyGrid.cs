using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win ;
using Infragistics.Win.Misc ;
using Infragistics.Win.UltraWinEditors;

namespace Syrinex.Gui.Ultra.Controls
{
	/// <summary>
	/// A property grid with a vertical gradient band painted across its top 30 pixels.
	/// </summary>
	public class UltraPropertyGrid : System.Windows.Forms.PropertyGrid
	{
		private System.ComponentModel.Container components = null;
		#region Constructors

		public UltraPropertyGrid()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		#endregion

		#region Windows.Forms.Control Overridables

		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			base.OnPaintBackground (pevent);

			// The band is always 30 pixels high and spans the full current width.
			Rectangle	rect	= new Rectangle(0, 0, this.Width,30);
			Brush	brush	= new LinearGradientBrush(rect, SystemColors.ControlLightLight, SystemColors.ControlDark, 90f);


			Graphics	graphics	=	pevent.Graphics ;

			// Drawn after the base background so the gradient sits on top of it.
			graphics.FillRectangle(brush, rect);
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

		#region Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
