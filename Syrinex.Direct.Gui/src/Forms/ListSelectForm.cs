/*
 * Base for pick-one dialogs: subclasses fill the list through SetEntries and read the choice
 * through SelectedEntry. OK stays disabled until an item is selected, and double-clicking acts as
 * OK only once OK is enabled.
 */
using System;
using System.Windows.Forms;

namespace Syrinex.Direct.Gui.Forms
{
	/// <summary>
	/// Lets the user pick one entry of a list.
	/// </summary>
	public class ListSelectForm : Form
	{
		protected ListBox listBox;
		private Button okButton;
		private Button cancelButton;

		public ListSelectForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The entries offered; the first is chosen at the start.
		/// </summary>
		protected void SetEntries(System.Collections.IEnumerable entries)
		{
			listBox.Items.Clear();
			if (entries != null)
				foreach (object entry in entries) listBox.Items.Add(entry);
			// Selecting index 0 raises SelectedIndexChanged, which enables OK. With no entries, OK
			// keeps its designer setting of disabled.
			if (listBox.Items.Count > 0) listBox.SelectedIndex = 0;
		}

		/// <summary>
		/// The entry chosen with OK, or null.
		/// </summary>
		protected object SelectedEntry
		{
			// Cancel, or closing the window, gives null even while an item is highlighted.
			get { return DialogResult == DialogResult.OK ? listBox.SelectedItem : null; }
		}

		private void listBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			okButton.Enabled = listBox.SelectedItem != null;
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.listBox = new System.Windows.Forms.ListBox();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// listBox
			// 
			this.listBox.Location = new System.Drawing.Point(12, 12);
			this.listBox.Name = "listBox";
			this.listBox.Size = new System.Drawing.Size(300, 160);
			this.listBox.TabIndex = 0;
			this.listBox.SelectedIndexChanged += new System.EventHandler(this.listBox_SelectedIndexChanged);
			this.listBox.DoubleClick += new System.EventHandler((s, e) => { if (okButton.Enabled) okButton.PerformClick(); });
			// 
			// okButton
			// 
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Enabled = false;
			this.okButton.Location = new System.Drawing.Point(156, 182);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 1;
			this.okButton.Text = "OK";
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(237, 182);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 2;
			this.cancelButton.Text = "Cancel";
			// 
			// ListSelectForm
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(324, 215);
			this.Controls.Add(this.listBox);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ListSelectForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
						this.ResumeLayout(false);
		}
		#endregion
	}
}
