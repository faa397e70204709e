using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Syrinex.Direct.Gui.Controls
{
	public delegate void GenerateReportEventHandler(string reportName, DateTime startDate, DateTime endDate);
	public delegate DataSet GenerateSubReportDataEventHandler(string subReportName, Guid id, DateTime startDate, DateTime endDate, string branchName);

	/// <summary>
	/// Runs the branch's reports: the user picks a report and a date range, the listener returns the report's data,
	/// and its first table shows as a grid. A row with an Id opens the report definition's sub-report for that row.
	/// </summary>
	public class ReportsControl : UserControl
	{
		private DataSet _reportData;
		private Panel queryPanel;
		private ComboBox reportComboBox;
		private DateTimePicker startDatePicker;
		private DateTimePicker endDatePicker;
		private Button generateButton;
		private Label titleLabel;
		private SplitContainer splitContainer;
		private DataGridView reportGrid;
		private DataGridView subReportGrid;

		public event GenerateReportEventHandler GenerateReport;
		public event GenerateSubReportDataEventHandler GenerateSubReportData;

		public ReportsControl()
		{
			InitializeComponent();
		}

		public string Branch { get; set; }
		public string ReportPath { get; set; }
		public DataSet ReportData { get { return _reportData; } set { _reportData = value; } }

		public void AddReportName(string name)
		{
			reportComboBox.Items.Add(name);
			// Only the first name added after a clear is selected; later adds keep the choice.
			if (reportComboBox.SelectedIndex < 0) reportComboBox.SelectedIndex = 0;
		}

		public void ClearReportNames()
		{
			reportComboBox.Items.Clear();
		}

		/// <summary>
		/// Shows the report data's first table.
		/// </summary>
		public void RefreshReport()
		{
			// A path ending in Daily.rpt with branch North gives "Daily - North".
			titleLabel.Text = string.Format("{0} - {1}", Path.GetFileNameWithoutExtension(ReportPath), Branch);
			// Only the first table shows; a null or table-less set leaves the grid empty.
			reportGrid.DataSource = _reportData != null && _reportData.Tables.Count > 0 ? _reportData.Tables[0] : null;
			subReportGrid.DataSource = null;
			// A sub-report from an earlier run is hidden on every refresh.
			splitContainer.Panel2Collapsed = true;
		}

		/// <summary>
		/// The name of the first sub-report the report definition names, or null.
		/// </summary>
		private string SubReportName()
		{
			// With no readable definition a double click opens nothing.
			if (string.IsNullOrEmpty(ReportPath) || !File.Exists(ReportPath)) return null;
			// Matched by local name, so any namespace in the definition is accepted; the first
			// ReportName found under any Subreport wins.
			XElement name = XDocument.Load(ReportPath).Descendants().Where(e => e.Name.LocalName == "Subreport")
				.Elements().FirstOrDefault(e => e.Name.LocalName == "ReportName");
			return name == null ? null : name.Value;
		}

		private void generateButton_Click(object sender, EventArgs e)
		{
			// Dates go out without their time parts.
			if (reportComboBox.SelectedItem != null && GenerateReport != null)
				GenerateReport((string)reportComboBox.SelectedItem, startDatePicker.Value.Date, endDatePicker.Value.Date);
		}

		private void reportGrid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			var table = reportGrid.DataSource as DataTable;
			// The definition is read again on every double click.
			string subReport = SubReportName();
			// Row index -1 is the header row.
			if (e.RowIndex < 0 || table == null || !table.Columns.Contains("Id") || subReport == null || GenerateSubReportData == null) return;
			// Read through the default view, since the grid's row order follows the view once the
			// user sorts.
			object id = table.DefaultView[e.RowIndex]["Id"];
			// The Id may be a Guid or text that Guid can parse.
			DataSet data = GenerateSubReportData(subReport, id is Guid ? (Guid)id : new Guid(id.ToString()), startDatePicker.Value.Date, endDatePicker.Value.Date, Branch);
			subReportGrid.DataSource = data != null && data.Tables.Count > 0 ? data.Tables[0] : null;
			// The pane stays collapsed when the listener returns no table.
			splitContainer.Panel2Collapsed = subReportGrid.DataSource == null;
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.queryPanel = new System.Windows.Forms.Panel();
			this.reportComboBox = new System.Windows.Forms.ComboBox();
			this.startDatePicker = new System.Windows.Forms.DateTimePicker();
			this.endDatePicker = new System.Windows.Forms.DateTimePicker();
			this.generateButton = new System.Windows.Forms.Button();
			this.titleLabel = new System.Windows.Forms.Label();
			this.splitContainer = new System.Windows.Forms.SplitContainer();
			this.reportGrid = new System.Windows.Forms.DataGridView();
			this.subReportGrid = new System.Windows.Forms.DataGridView();
			this.queryPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
			this.splitContainer.Panel1.SuspendLayout();
			this.splitContainer.Panel2.SuspendLayout();
			this.splitContainer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.reportGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.subReportGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// queryPanel
			// 
			this.queryPanel.Controls.Add(this.reportComboBox);
			this.queryPanel.Controls.Add(this.startDatePicker);
			this.queryPanel.Controls.Add(this.endDatePicker);
			this.queryPanel.Controls.Add(this.generateButton);
			this.queryPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.queryPanel.Name = "queryPanel";
			this.queryPanel.Size = new System.Drawing.Size(700, 32);
			this.reportComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.reportComboBox.Location = new System.Drawing.Point(3, 5);
			this.reportComboBox.Name = "reportComboBox";
			this.reportComboBox.Size = new System.Drawing.Size(200, 21);
			this.reportComboBox.TabIndex = 0;
			this.startDatePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.startDatePicker.Location = new System.Drawing.Point(210, 5);
			this.startDatePicker.Name = "startDatePicker";
			this.startDatePicker.Size = new System.Drawing.Size(100, 20);
			this.startDatePicker.TabIndex = 1;
			this.endDatePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.endDatePicker.Location = new System.Drawing.Point(316, 5);
			this.endDatePicker.Name = "endDatePicker";
			this.endDatePicker.Size = new System.Drawing.Size(100, 20);
			this.endDatePicker.TabIndex = 2;
			this.generateButton.Location = new System.Drawing.Point(424, 4);
			this.generateButton.Name = "generateButton";
			this.generateButton.Size = new System.Drawing.Size(75, 23);
			this.generateButton.TabIndex = 3;
			this.generateButton.Text = "Run";
			this.generateButton.Click += new System.EventHandler(this.generateButton_Click);
			// 
			// titleLabel
			// 
			this.titleLabel.Dock = System.Windows.Forms.DockStyle.Top;
			this.titleLabel.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont, System.Drawing.FontStyle.Bold);
			this.titleLabel.Name = "titleLabel";
			this.titleLabel.Size = new System.Drawing.Size(700, 20);
			// 
			// splitContainer
			// 
			this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer.Name = "splitContainer";
			this.splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.splitContainer.Panel1.Controls.Add(this.reportGrid);
			this.splitContainer.Panel2.Controls.Add(this.subReportGrid);
			this.splitContainer.Panel2Collapsed = true;
			this.splitContainer.Size = new System.Drawing.Size(700, 400);
			// 
			// reportGrid
			// 
			this.reportGrid.AllowUserToAddRows = false;
			this.reportGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.reportGrid.Name = "reportGrid";
			this.reportGrid.ReadOnly = true;
			this.reportGrid.TabIndex = 4;
			this.reportGrid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.reportGrid_CellDoubleClick);
			// 
			// subReportGrid
			// 
			this.subReportGrid.AllowUserToAddRows = false;
			this.subReportGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.subReportGrid.Name = "subReportGrid";
			this.subReportGrid.ReadOnly = true;
			this.subReportGrid.TabIndex = 5;
			// 
			// ReportsControl
			// 
			this.Controls.Add(this.splitContainer);
			this.Controls.Add(this.titleLabel);
			this.Controls.Add(this.queryPanel);
			this.Name = "ReportsControl";
			this.Size = new System.Drawing.Size(700, 452);
			this.queryPanel.ResumeLayout(false);
			this.splitContainer.Panel1.ResumeLayout(false);
			this.splitContainer.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
			this.splitContainer.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.reportGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.subReportGrid)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
