using System.Drawing;
using System.Windows.Forms;
using Syrinex.Direct.Gui.Views;
using Syrinex.Direct.Utility;

namespace Syrinex.Direct.Gui.Controls
{
	/// <summary>
	/// One side of the duplicate review: the item's front image, or a text where there is none, and its
	/// sequence, serial, amount and routing number.
	/// </summary>
	public class DuplicateItemViewControl : UserControl, IDuplicateItemView, IDuplicateItemDetailView
	{
		private ItemContainer _itemData;
		/// <summary>
		/// Starts true, as Visible does for a new control.
		/// </summary>
		private bool _shown = true;
		private Label captionLabel;
		private PictureBox imageBox;
		private TableLayoutPanel detailPanel;
		private Label sequenceLabel;
		private Label sequenceValueLabel;
		private Label serialLabel;
		private Label serialValueLabel;
		private Label amountLabel;
		private Label amountValueLabel;
		private Label trLabel;
		private Label trValueLabel;

		public DuplicateItemViewControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// How the image is shown: grayscale, or bitonal for Bitonal and Traditional.
		/// </summary>
		public ImageFormat ImageFormat { get; set; }

		/// <summary>
		/// Whether the review shows this side; kept apart from Visible, which reads false until the window shows.
		/// </summary>
		bool IDuplicateItemView.Visible { get { return _shown; } set { _shown = value; Visible = value; } }

		public string DisplayCaption { get { return captionLabel.Text; } set { captionLabel.Text = value; } }
		public string NoImageText { get; set; }
		public IDuplicateItemDetailView DetailView { get { return this; } }
		public string SequenceLabelText { get { return sequenceLabel.Text; } set { sequenceLabel.Text = value; } }
		public string SerialLabelText { get { return serialLabel.Text; } set { serialLabel.Text = value; } }
		public string AmountLabelText { get { return amountLabel.Text; } set { amountLabel.Text = value; } }
		public string TRLabelText { get { return trLabel.Text; } set { trLabel.Text = value; } }

		public ItemContainer ItemData
		{
			get { return _itemData; }
			set
			{
				_itemData = value;
				// A null container or a null item clears every value and the image.
				PhysicalItem item = value == null ? null : value.Item;
				sequenceValueLabel.Text = item == null ? string.Empty : item.CaptureSequence.ToString();
				serialValueLabel.Text = item == null ? string.Empty : item.Fields["Serial"];
				amountValueLabel.Text = item == null ? string.Empty : item.FormattedAmount;
				trValueLabel.Text = item == null ? string.Empty : item.Fields["RoutingNumber"];
				// Every other format is shown in grayscale.
				bool bitonal = ImageFormat == ImageFormat.Bitonal || ImageFormat == ImageFormat.Traditional;
				Image old = imageBox.Image;
				// Falls back to the other front image when the preferred one is missing; with no
				// provider the box stays empty and the paint handler shows NoImageText.
				imageBox.Image = item == null || item.ImageProvider == null ? null
					: item.GetImage(bitonal ? ImageType.FrontBitonal : ImageType.FrontGrayscale) ?? item.GetImage(bitonal ? ImageType.FrontGrayscale : ImageType.FrontBitonal);
				// Disposed only once it is off the box, which would still paint it otherwise; the
				// control owns every image it shows, so a GetImage result must not be kept
				// elsewhere.
				if (old != null) old.Dispose();
				// Forces a repaint even when the image stays null, so the no-image text is drawn
				// again.
				imageBox.Invalidate();
			}
		}

		private void imageBox_Paint(object sender, PaintEventArgs e)
		{
			// Drawn only when there is no image and a text is set; centered and wrapped.
			if (imageBox.Image == null && !string.IsNullOrEmpty(NoImageText))
				TextRenderer.DrawText(e.Graphics, NoImageText, Font, imageBox.ClientRectangle, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.captionLabel = new System.Windows.Forms.Label();
			this.imageBox = new System.Windows.Forms.PictureBox();
			this.detailPanel = new System.Windows.Forms.TableLayoutPanel();
			this.sequenceLabel = new System.Windows.Forms.Label();
			this.sequenceValueLabel = new System.Windows.Forms.Label();
			this.serialLabel = new System.Windows.Forms.Label();
			this.serialValueLabel = new System.Windows.Forms.Label();
			this.amountLabel = new System.Windows.Forms.Label();
			this.amountValueLabel = new System.Windows.Forms.Label();
			this.trLabel = new System.Windows.Forms.Label();
			this.trValueLabel = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.imageBox)).BeginInit();
			this.detailPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// captionLabel
			// 
			this.captionLabel.Dock = System.Windows.Forms.DockStyle.Top;
			this.captionLabel.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont, System.Drawing.FontStyle.Bold);
			this.captionLabel.Name = "captionLabel";
			this.captionLabel.Size = new System.Drawing.Size(240, 20);
			// 
			// imageBox
			// 
			this.imageBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.imageBox.Name = "imageBox";
			this.imageBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.imageBox.TabStop = false;
			this.imageBox.Paint += new System.Windows.Forms.PaintEventHandler(this.imageBox_Paint);
			// 
			// detailPanel
			// 
			this.detailPanel.ColumnCount = 2;
			this.detailPanel.Controls.Add(this.sequenceLabel, 0, 0);
			this.detailPanel.Controls.Add(this.sequenceValueLabel, 1, 0);
			this.detailPanel.Controls.Add(this.serialLabel, 0, 1);
			this.detailPanel.Controls.Add(this.serialValueLabel, 1, 1);
			this.detailPanel.Controls.Add(this.amountLabel, 0, 2);
			this.detailPanel.Controls.Add(this.amountValueLabel, 1, 2);
			this.detailPanel.Controls.Add(this.trLabel, 0, 3);
			this.detailPanel.Controls.Add(this.trValueLabel, 1, 3);
			this.detailPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.detailPanel.Name = "detailPanel";
			this.detailPanel.RowCount = 4;
			this.detailPanel.Size = new System.Drawing.Size(240, 80);
			this.sequenceLabel.AutoSize = true;
			this.sequenceLabel.Name = "sequenceLabel";
			this.sequenceValueLabel.AutoSize = true;
			this.sequenceValueLabel.Name = "sequenceValueLabel";
			this.serialLabel.AutoSize = true;
			this.serialLabel.Name = "serialLabel";
			this.serialValueLabel.AutoSize = true;
			this.serialValueLabel.Name = "serialValueLabel";
			this.amountLabel.AutoSize = true;
			this.amountLabel.Name = "amountLabel";
			this.amountValueLabel.AutoSize = true;
			this.amountValueLabel.Name = "amountValueLabel";
			this.trLabel.AutoSize = true;
			this.trLabel.Name = "trLabel";
			this.trValueLabel.AutoSize = true;
			this.trValueLabel.Name = "trValueLabel";
			// 
			// DuplicateItemViewControl
			// 
			this.Controls.Add(this.imageBox);
			this.Controls.Add(this.detailPanel);
			this.Controls.Add(this.captionLabel);
			this.Name = "DuplicateItemViewControl";
			this.Size = new System.Drawing.Size(240, 260);
			((System.ComponentModel.ISupportInitialize)(this.imageBox)).EndInit();
			this.detailPanel.ResumeLayout(false);
			this.detailPanel.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
