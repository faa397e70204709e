using System.Windows.Forms;

namespace Syrinex.Direct.Gui.Controls
{
	/// <summary>
	/// The grid of a run's items; each row's Tag is its item.
	/// </summary>
	public class CaptureItemCollectionGridControl : UserControl
	{
		internal DataGridView Grid;

		public CaptureItemCollectionGridControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The item of the current row, or null; setting it makes that item's row current.
		/// </summary>
		public CaptureItemBase SelectedItem
		{
			get { return Grid.CurrentRow == null ? null : Grid.CurrentRow.Tag as CaptureItemBase; }
			set
			{
				foreach (DataGridViewRow row in Grid.Rows)
				{
					if (row.Tag == value)
					{
						Grid.CurrentCell = row.Cells[0];
						return;
					}
				}
			}
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.Grid = new System.Windows.Forms.DataGridView();
			((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
			this.SuspendLayout();
			// 
			// Grid
			// 
			this.Grid.AllowUserToAddRows = false;
			this.Grid.AllowUserToDeleteRows = false;
			this.Grid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.Grid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Grid.MultiSelect = false;
			this.Grid.Name = "Grid";
			this.Grid.RowHeadersVisible = false;
			this.Grid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.Grid.TabIndex = 0;
			// 
			// CaptureItemCollectionGridControl
			// 
			this.Controls.Add(this.Grid);
			this.Name = "CaptureItemCollectionGridControl";
			this.Size = new System.Drawing.Size(400, 200);
			((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
