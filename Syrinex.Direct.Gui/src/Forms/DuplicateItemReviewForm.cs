/*
 * Shows two duplicate views side by side in a two-column percent table. OnLoad sets each column to
 * 50% or 0% from the view's Visible flag, so a single visible side takes the whole width.
 * Visibility must therefore be set before the form loads. The static FormIcon and GuiConfig's
 * background color are applied when they are set.
 */
using System.Drawing;
using System.Windows.Forms;
using Syrinex.Direct.Configuration;
using Syrinex.Direct.Gui.Controls;
using Syrinex.Direct.Gui.Views;

namespace Syrinex.Direct.Gui.Forms
{
	/// <summary>
	/// Shows an item's device duplicate on the left and its enterprise duplicate on the right; a hidden side
	/// leaves the whole window to the other.
	/// </summary>
	public class DuplicateItemReviewForm : Form, ILeftRightDuplicateView
	{
		/// <summary>
		/// The icon every review window shows: the application's.
		/// </summary>
		public static Icon FormIcon { get; set; }

		/// <summary>
		/// Kept only so the getter can return it; the setter applies its background color.
		/// </summary>
		private GuiConfiguration _guiConfig;
		private TableLayoutPanel sidesPanel;
		private DuplicateItemViewControl leftView;
		private DuplicateItemViewControl rightView;
		private Button closeButton;

		public DuplicateItemReviewForm()
		{
			InitializeComponent();
			// The icon is read only here, so changing FormIcon later does not affect forms that
			// already exist.
			if (FormIcon != null) Icon = FormIcon;
		}

		public IDuplicateItemView LeftView { get { return leftView; } }
		public IDuplicateItemView RightView { get { return rightView; } }
		public DeviceConfiguration DeviceConfig { get; set; }

		public GuiConfiguration GuiConfig
		{
			get { return _guiConfig; }
			set
			{
				_guiConfig = value;
				// A null value is stored but leaves the current BackColor unchanged.
				if (value != null) BackColor = value.BackgroundColor.Color;
			}
		}

		public ImageFormat DefaultImageFormat
		{
			get { return leftView.ImageFormat; }
			// Sets both views; the getter reads only the left one.
			set { leftView.ImageFormat = rightView.ImageFormat = value; }
		}

		protected override void OnLoad(System.EventArgs e)
		{
			// With percent sizing, widths of 50 and 0 give the left view the whole width, and both
			// hidden gives 0 and 0. The widths are set before base.OnLoad, so Load subscribers
			// already see them.
			sidesPanel.ColumnStyles[0].Width = LeftView.Visible ? 50 : 0;
			sidesPanel.ColumnStyles[1].Width = RightView.Visible ? 50 : 0;
			base.OnLoad(e);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.sidesPanel = new System.Windows.Forms.TableLayoutPanel();
			this.leftView = new Syrinex.Direct.Gui.Controls.DuplicateItemViewControl();
			this.rightView = new Syrinex.Direct.Gui.Controls.DuplicateItemViewControl();
			this.closeButton = new System.Windows.Forms.Button();
			this.sidesPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// sidesPanel
			// 
			this.sidesPanel.ColumnCount = 2;
			this.sidesPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.sidesPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.sidesPanel.Controls.Add(this.leftView, 0, 0);
			this.sidesPanel.Controls.Add(this.rightView, 1, 0);
			this.sidesPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.sidesPanel.Name = "sidesPanel";
			this.sidesPanel.RowCount = 1;
			this.sidesPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			// 
			// leftView
			// 
			this.leftView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.leftView.Name = "leftView";
			// 
			// rightView
			// 
			this.rightView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rightView.Name = "rightView";
			// 
			// closeButton
			// 
			this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.closeButton.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.closeButton.Name = "closeButton";
			this.closeButton.Size = new System.Drawing.Size(500, 26);
			this.closeButton.Text = "Close";
			// 
			// DuplicateItemReviewForm
			// 
			this.CancelButton = this.closeButton;
			this.ClientSize = new System.Drawing.Size(500, 300);
			this.Controls.Add(this.sidesPanel);
			this.Controls.Add(this.closeButton);
			this.Name = "DuplicateItemReviewForm";
			this.ShowInTaskbar = false;
			this.Text = "Duplicate Review";
			this.sidesPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
