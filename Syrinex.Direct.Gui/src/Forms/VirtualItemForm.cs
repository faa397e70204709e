/*
 * Collects one virtual item: a type picked from the virtual templates, an amount, values for the
 * template's dynamic fields, and a placement. Choosing a type rebuilds the field rows from the
 * template's dynamic keys and renders a preview. Ending a cell edit renders the preview again from
 * the current values. OK runs its checks and sets DialogResult only when all of them pass;
 * otherwise it writes the error label and keeps the dialog open. The caller sets ImageTemplates
 * and DefaultPlacement, then calls EnableRadioButtons, and afterwards reads ItemTypeName, Amount,
 * Dictionary and Placement.
 */
using System;
using System.Collections.Specialized;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Syrinex.EvvaDex;
using Syrinex.Imaging;
using Syrinex.Direct.Gui.Properties;

namespace Syrinex.Direct.Gui.Forms
{
	/// <summary>
	/// Asks for a virtual item: its type (an image template), amount, the template's field values and where in
	/// the run it goes. OK is refused until a type, a valid amount and an offered placement are chosen.
	/// </summary>
	public class VirtualItemForm : Form
	{
		/// <summary>
		/// Where a virtual item goes; the offered places combine as flags. Clearline chooses none by default.
		/// </summary>
		[Flags]
		public enum ItemPlacement
		{
			None = 0,
			TopOfFront = 1,
			Insert = 2,
			Append = 4,
			/// <summary>
			/// No radio button maps to this value, so Placement never returns it.
			/// </summary>
			Clearline = 8
		}

		/// <summary>
		/// Holds every template as set, including non-virtual ones, and SelectedTemplate searches
		/// it by name.
		/// </summary>
		private ImageTemplateCollection _templates;
		private Label itemTypeLabel;
		private ComboBox itemTypeComboBox;
		private Label amountLabel;
		private TextBox amountTextBox;
		private DataGridView fieldsGrid;
		private DataGridViewTextBoxColumn keyColumn;
		private DataGridViewTextBoxColumn valueColumn;
		private PictureBox previewBox;
		private GroupBox placementGroupBox;
		private RadioButton topOfFrontRadioButton;
		private RadioButton insertRadioButton;
		private RadioButton appendRadioButton;
		private Label errorLabel;
		private Button okButton;
		private Button cancelButton;

		public VirtualItemForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The capture manager the item goes to.
		/// </summary>
		public object CaptureManager { get; set; }

		/// <summary>
		/// EnableRadioButtons compares against this value, so set it before calling that method. An
		/// unoffered value, or a combination of flags, leaves every button unchecked because the
		/// test is equality.
		/// </summary>
		public ItemPlacement DefaultPlacement { get; set; }

		/// <summary>
		/// The templates offered as item types.
		/// </summary>
		public ImageTemplateCollection ImageTemplates
		{
			get { return _templates; }
			set
			{
				_templates = value;
				itemTypeComboBox.Items.Clear();
				// A template whose name AvailableItemTypes does not know, or a null
				// AvailableItemTypes, fails the null-conditional comparison to true and is left
				// out.
				if (value != null)
					// Only a virtual item type's template is an item type; the backs' template (VDP) is not.
					foreach (ImageTemplate template in value.Where(t => CaptureItemType.AvailableItemTypes?[t.Name]?.IsVirtual == true)) itemTypeComboBox.Items.Add(template.Name);
			}
		}

		public string ItemTypeName { get { return itemTypeComboBox.SelectedItem as string; } }

		/// <summary>
		/// Only dollar signs and commas are stripped, so "$1,234.50" becomes "1234.50". OK's check
		/// strips the same way before parsing.
		/// </summary>
		public Currency Amount { get { return new Currency(amountTextBox.Text.Replace("$", "").Replace(",", "")); } }

		/// <summary>
		/// The template's field values as entered.
		/// </summary>
		public StringDictionary Dictionary
		{
			get
			{
				// StringDictionary matches keys case-insensitively, so keys that differ only in
				// case share one entry. Convert.ToString turns a null value cell into an empty
				// string.
				var values = new StringDictionary();
				foreach (DataGridViewRow row in fieldsGrid.Rows)
					values[(string)row.Cells[0].Value] = Convert.ToString(row.Cells[1].Value);
				return values;
			}
		}

		public ItemPlacement Placement
		{
			get
			{
				// The buttons share one group box, so at most one of them is checked. When none is
				// checked the result is None, which OK rejects.
				return topOfFrontRadioButton.Checked ? ItemPlacement.TopOfFront : insertRadioButton.Checked ? ItemPlacement.Insert
					: appendRadioButton.Checked ? ItemPlacement.Append : ItemPlacement.None;
			}
		}

		/// <summary>
		/// Clears the entries for a new item.
		/// </summary>
		public void Reset()
		{
			// When a type was selected, setting -1 raises SelectedIndexChanged, which also clears
			// the grid and re-renders the preview.
			itemTypeComboBox.SelectedIndex = -1;
			amountTextBox.Text = string.Empty;
			fieldsGrid.Rows.Clear();
			errorLabel.Text = string.Empty;
			// The box lets go of the old image before it is disposed, so the control never paints
			// a disposed image.
			Image old = previewBox.Image;
			previewBox.Image = null;
			if (old != null) old.Dispose();
		}

		/// <summary>
		/// Offers only the given places and checks the default one where it is offered.
		/// </summary>
		public void EnableRadioButtons(ItemPlacement allowed)
		{
			foreach (var pair in new[] { Tuple.Create(topOfFrontRadioButton, ItemPlacement.TopOfFront), Tuple.Create(insertRadioButton, ItemPlacement.Insert), Tuple.Create(appendRadioButton, ItemPlacement.Append) })
			{
				// Example: allowed = Insert | Append (6) with DefaultPlacement = Append enables
				// Insert and Append, disables TopOfFront and checks only Append.
				pair.Item1.Enabled = (allowed & pair.Item2) != 0;
				pair.Item1.Checked = pair.Item1.Enabled && DefaultPlacement == pair.Item2;
			}
		}

		private ImageTemplate SelectedTemplate
		{
			// Null with no templates or no selection. When names repeat, the first match wins.
			get { return _templates == null ? null : _templates.FirstOrDefault(t => t.Name == ItemTypeName); }
		}

		private void itemTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			fieldsGrid.Rows.Clear();
			ImageTemplate template = SelectedTemplate;
			if (template != null)
				foreach (string key in template.GetDynamicKeys()) fieldsGrid.Rows.Add(key, string.Empty);
			// Passes its own arguments on; UpdatePreview does not use them.
			UpdatePreview(sender, e);
		}

		private void UpdatePreview(object sender, EventArgs e)
		{
			ImageTemplate template = SelectedTemplate;
			Image old = previewBox.Image;
			// RenderImage gets the values as they stand, so untouched fields render as empty
			// strings.
			previewBox.Image = template == null ? null : template.RenderImage(Dictionary);
			if (old != null) old.Dispose();
		}

		/// <summary>
		/// OK has no DialogResult of its own, so the modal dialog closes only when this handler
		/// sets one.
		/// </summary>
		private void okButton_Click(object sender, EventArgs e)
		{
			double amount;
			// Checks run in order and only the first failure is shown: type, then amount, then
			// placement. Parsing uses the current culture. Example: "$1,250.00" strips to
			// "1250.00" and passes; "-5" parses but fails amount < 0; "0" passes.
			if (ItemTypeName == null)
				errorLabel.Text = Resources.MessageItemTypeRequired;
			else if (!double.TryParse(amountTextBox.Text.Replace("$", "").Replace(",", ""), out amount) || amount < 0)
				errorLabel.Text = Resources.MessageInvalidAmount;
			else if (Placement == ItemPlacement.None)
				errorLabel.Text = Resources.MessagePlacementRequired;
			else
				DialogResult = DialogResult.OK;
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.itemTypeLabel = new System.Windows.Forms.Label();
			this.itemTypeComboBox = new System.Windows.Forms.ComboBox();
			this.amountLabel = new System.Windows.Forms.Label();
			this.amountTextBox = new System.Windows.Forms.TextBox();
			this.fieldsGrid = new System.Windows.Forms.DataGridView();
			this.keyColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.valueColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.previewBox = new System.Windows.Forms.PictureBox();
			this.placementGroupBox = new System.Windows.Forms.GroupBox();
			this.topOfFrontRadioButton = new System.Windows.Forms.RadioButton();
			this.insertRadioButton = new System.Windows.Forms.RadioButton();
			this.appendRadioButton = new System.Windows.Forms.RadioButton();
			this.errorLabel = new System.Windows.Forms.Label();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.fieldsGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.previewBox)).BeginInit();
			this.placementGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// itemTypeLabel
			// 
			this.itemTypeLabel.Location = new System.Drawing.Point(12, 15);
			this.itemTypeLabel.Name = "itemTypeLabel";
			this.itemTypeLabel.Size = new System.Drawing.Size(80, 20);
			this.itemTypeLabel.Text = "Item type:";
			// 
			// itemTypeComboBox
			// 
			this.itemTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.itemTypeComboBox.Location = new System.Drawing.Point(98, 12);
			this.itemTypeComboBox.Name = "itemTypeComboBox";
			this.itemTypeComboBox.Size = new System.Drawing.Size(180, 21);
			this.itemTypeComboBox.TabIndex = 0;
			this.itemTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.itemTypeComboBox_SelectedIndexChanged);
			// 
			// amountLabel
			// 
			this.amountLabel.Location = new System.Drawing.Point(12, 42);
			this.amountLabel.Name = "amountLabel";
			this.amountLabel.Size = new System.Drawing.Size(80, 20);
			this.amountLabel.Text = "Amount:";
			// 
			// amountTextBox
			// 
			this.amountTextBox.Location = new System.Drawing.Point(98, 39);
			this.amountTextBox.Name = "amountTextBox";
			this.amountTextBox.Size = new System.Drawing.Size(180, 20);
			this.amountTextBox.TabIndex = 1;
			this.amountTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// fieldsGrid
			// 
			this.fieldsGrid.AllowUserToAddRows = false;
			this.fieldsGrid.AllowUserToDeleteRows = false;
			this.fieldsGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.fieldsGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.keyColumn, this.valueColumn });
			this.fieldsGrid.Location = new System.Drawing.Point(12, 66);
			this.fieldsGrid.Name = "fieldsGrid";
			this.fieldsGrid.RowHeadersVisible = false;
			this.fieldsGrid.Size = new System.Drawing.Size(266, 110);
			this.fieldsGrid.TabIndex = 2;
			this.fieldsGrid.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.UpdatePreview);
			this.keyColumn.HeaderText = "Field";
			this.keyColumn.Name = "keyColumn";
			this.keyColumn.ReadOnly = true;
			this.valueColumn.HeaderText = "Value";
			this.valueColumn.Name = "valueColumn";
			// 
			// previewBox
			// 
			this.previewBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.previewBox.Location = new System.Drawing.Point(288, 12);
			this.previewBox.Name = "previewBox";
			this.previewBox.Size = new System.Drawing.Size(240, 110);
			this.previewBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.previewBox.TabStop = false;
			// 
			// placementGroupBox
			// 
			this.placementGroupBox.Controls.Add(this.topOfFrontRadioButton);
			this.placementGroupBox.Controls.Add(this.insertRadioButton);
			this.placementGroupBox.Controls.Add(this.appendRadioButton);
			this.placementGroupBox.Location = new System.Drawing.Point(288, 128);
			this.placementGroupBox.Name = "placementGroupBox";
			this.placementGroupBox.Size = new System.Drawing.Size(240, 48);
			this.placementGroupBox.Text = "Placement";
			this.topOfFrontRadioButton.Location = new System.Drawing.Point(6, 19);
			this.topOfFrontRadioButton.Name = "topOfFrontRadioButton";
			this.topOfFrontRadioButton.Size = new System.Drawing.Size(80, 20);
			this.topOfFrontRadioButton.Text = "First";
			this.insertRadioButton.Location = new System.Drawing.Point(86, 19);
			this.insertRadioButton.Name = "insertRadioButton";
			this.insertRadioButton.Size = new System.Drawing.Size(70, 20);
			this.insertRadioButton.Text = "Insert";
			this.appendRadioButton.Location = new System.Drawing.Point(158, 19);
			this.appendRadioButton.Name = "appendRadioButton";
			this.appendRadioButton.Size = new System.Drawing.Size(76, 20);
			this.appendRadioButton.Text = "Append";
			// 
			// errorLabel
			// 
			this.errorLabel.ForeColor = System.Drawing.Color.Firebrick;
			this.errorLabel.Location = new System.Drawing.Point(12, 186);
			this.errorLabel.Name = "errorLabel";
			this.errorLabel.Size = new System.Drawing.Size(350, 20);
			// 
			// okButton
			// 
			this.okButton.Location = new System.Drawing.Point(372, 184);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 3;
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(453, 184);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 4;
			this.cancelButton.Text = "Cancel";
			// 
			// VirtualItemForm
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(540, 216);
			this.Controls.Add(this.itemTypeLabel);
			this.Controls.Add(this.itemTypeComboBox);
			this.Controls.Add(this.amountLabel);
			this.Controls.Add(this.amountTextBox);
			this.Controls.Add(this.fieldsGrid);
			this.Controls.Add(this.previewBox);
			this.Controls.Add(this.placementGroupBox);
			this.Controls.Add(this.errorLabel);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "VirtualItemForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Virtual Item";
			((System.ComponentModel.ISupportInitialize)(this.fieldsGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.previewBox)).EndInit();
			this.placementGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
