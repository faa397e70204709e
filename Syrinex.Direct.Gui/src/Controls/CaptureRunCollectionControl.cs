/*
 * Lists runs, one row per run with id, processing date and item count, each row tagged with its
 * run; selecting a row passes that run to the embedded run control. Setting Runs empties both
 * before refilling.
 */
using System;
using System.Windows.Forms;
using Syrinex.Direct.Collections;

namespace Syrinex.Direct.Gui.Controls
{
	/// <summary>
	/// A list of runs; the items of the chosen run show beside it.
	/// </summary>
	public class CaptureRunCollectionControl : UserControl
	{
		private CaptureRunCollection _runs;
		private SplitContainer splitContainer;
		private ListView runsListView;
		private ColumnHeader idColumn;
		private ColumnHeader dateColumn;
		private ColumnHeader countColumn;
		private CaptureRunControl runControl;

		public CaptureRunCollectionControl()
		{
			InitializeComponent();
		}

		public CaptureRunControl RunControl { get { return runControl; } }

		public CaptureRunCollection Runs
		{
			get { return _runs; }
			set
			{
				_runs = value;
				// Cleared first so items of a run from the previous collection stop showing.
				runControl.Run = null;
				runsListView.Items.Clear();
				if (value == null) return;
				foreach (CaptureRun run in value)
					runsListView.Items.Add(new ListViewItem(new[] { run.Id.ToString(), run.ProcessingDate.ToShortDateString(), run.Items.Count.ToString() }) { Tag = run });
			}
		}

		private void runsListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			// When the selection is cleared, the run control keeps its last run.
			if (runsListView.SelectedItems.Count > 0) runControl.Run = (CaptureRun)runsListView.SelectedItems[0].Tag;
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.splitContainer = new System.Windows.Forms.SplitContainer();
			this.runsListView = new System.Windows.Forms.ListView();
			this.idColumn = new System.Windows.Forms.ColumnHeader();
			this.dateColumn = new System.Windows.Forms.ColumnHeader();
			this.countColumn = new System.Windows.Forms.ColumnHeader();
			this.runControl = new Syrinex.Direct.Gui.Controls.CaptureRunControl();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
			this.splitContainer.Panel1.SuspendLayout();
			this.splitContainer.Panel2.SuspendLayout();
			this.splitContainer.SuspendLayout();
			this.SuspendLayout();
			// 
			// splitContainer
			// 
			this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer.Name = "splitContainer";
			this.splitContainer.Panel1.Controls.Add(this.runsListView);
			this.splitContainer.Panel2.Controls.Add(this.runControl);
			this.splitContainer.Size = new System.Drawing.Size(800, 450);
			this.splitContainer.SplitterDistance = 260;
			// 
			// runsListView
			// 
			this.runsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.idColumn, this.dateColumn, this.countColumn });
			this.runsListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.runsListView.FullRowSelect = true;
			this.runsListView.HideSelection = false;
			this.runsListView.MultiSelect = false;
			this.runsListView.Name = "runsListView";
			this.runsListView.TabIndex = 0;
			this.runsListView.View = System.Windows.Forms.View.Details;
			this.runsListView.SelectedIndexChanged += new System.EventHandler(this.runsListView_SelectedIndexChanged);
			this.idColumn.Text = "Run";
			this.idColumn.Width = 120;
			this.dateColumn.Text = "Processing date";
			this.dateColumn.Width = 80;
			this.countColumn.Text = "Items";
			this.countColumn.Width = 50;
			// 
			// runControl
			// 
			this.runControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.runControl.Name = "runControl";
			this.runControl.TabIndex = 1;
			// 
			// CaptureRunCollectionControl
			// 
			this.Controls.Add(this.splitContainer);
			this.Name = "CaptureRunCollectionControl";
			this.Size = new System.Drawing.Size(800, 450);
			this.splitContainer.Panel1.ResumeLayout(false);
			this.splitContainer.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
			this.splitContainer.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
