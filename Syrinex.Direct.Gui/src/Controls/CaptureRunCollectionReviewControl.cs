using System;
using System.Windows.Forms;
using Syrinex.Direct.Configuration;

namespace Syrinex.Direct.Gui.Controls
{
	/// <summary>
	/// Reviews runs: the user picks a processing date and a run status and asks for a search; the runs found
	/// are listed, and the items of the chosen one show below.
	/// </summary>
	public class CaptureRunCollectionReviewControl : UserControl
	{
		private CaptureRunInfo[] _runs;
		private Panel searchPanel;
		private Label dateLabel;
		private DateTimePicker processingDatePicker;
		private Label statusLabel;
		private ComboBox statusComboBox;
		private Button searchButton;
		private SplitContainer splitContainer;
		private ListView runsListView;
		private ColumnHeader createdColumn;
		private ColumnHeader workTypeColumn;
		private ColumnHeader countColumn;
		private ColumnHeader debitsColumn;
		private ColumnHeader creditsColumn;
		private ColumnHeader stageColumn;
		private CaptureRunControl runControl;

		public event EventHandler SearchRequested;

		public CaptureRunCollectionReviewControl()
		{
			InitializeComponent();
			// The status list starts with no selection, so without Reset SelectedRunStatus would
			// cast -1; Reset picks index 0, AllRuns.
			Reset();
		}

		public CaptureRunControl RunControl { get { return runControl; } }

		/// <summary>
		/// Only the date part is returned, so the search never carries the time the picker was
		/// opened at.
		/// </summary>
		public DateTime SelectedProcessingDate { get { return processingDatePicker.Value.Date; } set { processingDatePicker.Value = value; } }

		/// <summary>
		/// The status asked for; the list holds AllRuns, Pending, Transmitted and Offline in that order.
		/// </summary>
		public CaptureRunReviewStatus SelectedRunStatus
		{
			// The index is cast straight to the enum, so the list items must stay in the enum's
			// order.
			get { return (CaptureRunReviewStatus)statusComboBox.SelectedIndex; }
			set { statusComboBox.SelectedIndex = (int)value; }
		}

		public CaptureRunControlConfiguration CaptureRunControlConfig { get { return runControl.Configuration; } set { runControl.Configuration = value; } }
		public GuiConfiguration GuiConfig { get { return runControl.GuiConfiguration; } set { runControl.GuiConfiguration = value; } }
		public DeviceConfiguration DeviceConfig { get { return runControl.DeviceConfiguration; } set { runControl.DeviceConfiguration = value; } }

		public ImageFormat DefaultImageFormat
		{
			get { return runControl.DefaultImageFormat; }
			// Setting a new default also replaces whatever format is in use now.
			set { runControl.DefaultImageFormat = runControl.ImageFormat = value; }
		}

		/// <summary>
		/// The runs found, listed oldest first as given; null empties the list.
		/// </summary>
		public CaptureRunInfo[] Runs
		{
			get { return _runs; }
			set
			{
				_runs = value;
				// Clears the run shown below, as no row will be selected after the list is
				// rebuilt.
				runControl.Run = null;
				runsListView.Items.Clear();
				if (value == null) return;
				foreach (CaptureRunInfo run in value)
				{
					runsListView.Items.Add(new ListViewItem(new[] { run.RunCreated.ToString("g"), run.WorkTypeName, run.ItemCount.ToString(),
						run.TotalDebits.ToString(), run.TotalCredits.ToString(), run.Stage.ToString() }) { Tag = run });
				}
			}
		}

		/// <summary>
		/// Back to today's date, all runs and an empty list.
		/// </summary>
		public void Reset()
		{
			// Runs goes first so the run control is emptied too.
			Runs = null;
			SelectedProcessingDate = DateTime.Today;
			SelectedRunStatus = CaptureRunReviewStatus.AllRuns;
		}

		private void searchButton_Click(object sender, EventArgs e)
		{
			// The control does no search itself; it only raises the event with the button's
			// arguments.
			if (SearchRequested != null) SearchRequested(this, e);
		}

		private void runsListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			// GetCaptureRun is called again on every selection; no run is kept between selections.
			if (runsListView.SelectedItems.Count > 0)
				runControl.Run = ((CaptureRunInfo)runsListView.SelectedItems[0].Tag).GetCaptureRun();
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.searchPanel = new System.Windows.Forms.Panel();
			this.dateLabel = new System.Windows.Forms.Label();
			this.processingDatePicker = new System.Windows.Forms.DateTimePicker();
			this.statusLabel = new System.Windows.Forms.Label();
			this.statusComboBox = new System.Windows.Forms.ComboBox();
			this.searchButton = new System.Windows.Forms.Button();
			this.splitContainer = new System.Windows.Forms.SplitContainer();
			this.runsListView = new System.Windows.Forms.ListView();
			this.createdColumn = new System.Windows.Forms.ColumnHeader();
			this.workTypeColumn = new System.Windows.Forms.ColumnHeader();
			this.countColumn = new System.Windows.Forms.ColumnHeader();
			this.debitsColumn = new System.Windows.Forms.ColumnHeader();
			this.creditsColumn = new System.Windows.Forms.ColumnHeader();
			this.stageColumn = new System.Windows.Forms.ColumnHeader();
			this.runControl = new Syrinex.Direct.Gui.Controls.CaptureRunControl();
			this.searchPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
			this.splitContainer.Panel1.SuspendLayout();
			this.splitContainer.Panel2.SuspendLayout();
			this.splitContainer.SuspendLayout();
			this.SuspendLayout();
			// 
			// searchPanel
			// 
			this.searchPanel.Controls.Add(this.dateLabel);
			this.searchPanel.Controls.Add(this.processingDatePicker);
			this.searchPanel.Controls.Add(this.statusLabel);
			this.searchPanel.Controls.Add(this.statusComboBox);
			this.searchPanel.Controls.Add(this.searchButton);
			this.searchPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.searchPanel.Name = "searchPanel";
			this.searchPanel.Size = new System.Drawing.Size(800, 32);
			this.dateLabel.Location = new System.Drawing.Point(3, 8);
			this.dateLabel.Name = "dateLabel";
			this.dateLabel.Size = new System.Drawing.Size(95, 20);
			this.dateLabel.Text = "Processing date:";
			this.processingDatePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.processingDatePicker.Location = new System.Drawing.Point(100, 5);
			this.processingDatePicker.Name = "processingDatePicker";
			this.processingDatePicker.Size = new System.Drawing.Size(110, 20);
			this.processingDatePicker.TabIndex = 0;
			this.statusLabel.Location = new System.Drawing.Point(222, 8);
			this.statusLabel.Name = "statusLabel";
			this.statusLabel.Size = new System.Drawing.Size(45, 20);
			this.statusLabel.Text = "Status:";
			this.statusComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.statusComboBox.Items.AddRange(new object[] { "All runs", "Pending", "Transmitted", "Offline" });
			this.statusComboBox.Location = new System.Drawing.Point(270, 5);
			this.statusComboBox.Name = "statusComboBox";
			this.statusComboBox.Size = new System.Drawing.Size(120, 21);
			this.statusComboBox.TabIndex = 1;
			this.searchButton.Location = new System.Drawing.Point(400, 4);
			this.searchButton.Name = "searchButton";
			this.searchButton.Size = new System.Drawing.Size(75, 23);
			this.searchButton.TabIndex = 2;
			this.searchButton.Text = "Search";
			this.searchButton.Click += new System.EventHandler(this.searchButton_Click);
			// 
			// splitContainer
			// 
			this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer.Name = "splitContainer";
			this.splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.splitContainer.Panel1.Controls.Add(this.runsListView);
			this.splitContainer.Panel2.Controls.Add(this.runControl);
			this.splitContainer.Size = new System.Drawing.Size(800, 468);
			this.splitContainer.SplitterDistance = 150;
			// 
			// runsListView
			// 
			this.runsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.createdColumn, this.workTypeColumn, this.countColumn, this.debitsColumn, this.creditsColumn, this.stageColumn});
			this.runsListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.runsListView.FullRowSelect = true;
			this.runsListView.HideSelection = false;
			this.runsListView.MultiSelect = false;
			this.runsListView.Name = "runsListView";
			this.runsListView.TabIndex = 3;
			this.runsListView.View = System.Windows.Forms.View.Details;
			this.runsListView.SelectedIndexChanged += new System.EventHandler(this.runsListView_SelectedIndexChanged);
			this.createdColumn.Text = "Created";
			this.createdColumn.Width = 120;
			this.workTypeColumn.Text = "Work type";
			this.workTypeColumn.Width = 100;
			this.countColumn.Text = "Items";
			this.countColumn.Width = 50;
			this.debitsColumn.Text = "Debits";
			this.debitsColumn.Width = 90;
			this.creditsColumn.Text = "Credits";
			this.creditsColumn.Width = 90;
			this.stageColumn.Text = "Stage";
			this.stageColumn.Width = 90;
			// 
			// runControl
			// 
			this.runControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.runControl.Name = "runControl";
			this.runControl.ReadOnly = true;
			this.runControl.TabIndex = 4;
			// 
			// CaptureRunCollectionReviewControl
			// 
			this.Controls.Add(this.splitContainer);
			this.Controls.Add(this.searchPanel);
			this.Name = "CaptureRunCollectionReviewControl";
			this.Size = new System.Drawing.Size(800, 500);
			this.searchPanel.ResumeLayout(false);
			this.splitContainer.Panel1.ResumeLayout(false);
			this.splitContainer.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
			this.splitContainer.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
