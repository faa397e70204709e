/*
 * Builds a pane with a grid of source runs and a one-line state summary under it, a grid of runs
 * already moved, and a bottom bar holding an icon and the Go button, each grid bound to its own
 * BindingSource. The control itself holds no run logic: Go and the On*Requested methods only raise
 * events for a listener to act on, and AskZipFile and ShowError give that listener its dialogs.
 * Moving the current row of the source binding updates the summary line, and both grids show a
 * run's state through Adapter when one is set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Syrinex.Direct.Branch.Extract;
using Syrinex.Direct.Configuration;
using Syrinex.Direct.Gui.Forms;

namespace Syrinex.Direct.Branch.UI
{
    /// <summary>
    /// The base of the extract and import panes: a grid of source runs, a grid of runs already
    /// moved, the run file's description and the Go button. The menu commands reach the
    /// controller through the On*Requested methods.
    /// </summary>
    public class ProcessControl : UserControl
    {
        /// <summary>Tool tips of the grid labels; a label has one once the designer set it.</summary>
        public class ToolTipManager
        {
            /// <summary>
            /// Wraps one control's tip in the manager's shared ToolTip; each change of text or
            /// Enabled is applied at once.
            /// </summary>
            public class ToolTipInfo
            {
                private readonly ToolTip _tip;
                private readonly Control _control;
                private string _text = string.Empty;
                private DefaultableBoolean _enabled = DefaultableBoolean.True;
                internal ToolTipInfo(ToolTip tip, Control control) { _tip = tip; _control = control; }
                public string ToolTipText { get { return _text; } set { _text = value; Apply(); } }
                public DefaultableBoolean Enabled { get { return _enabled; } set { _enabled = value; Apply(); } }
                /// <summary>
                /// Any Enabled value other than False, Default included, shows the text; False
                /// clears the tip but keeps _text, so enabling again restores it.
                /// </summary>
                private void Apply() { _tip.SetToolTip(_control, _enabled == DefaultableBoolean.False ? null : _text); }
            }

            private readonly ToolTip _tip = new ToolTip();
            private readonly Dictionary<Control, ToolTipInfo> _tips = new Dictionary<Control, ToolTipInfo>();

            /// <summary>
            /// Registering a control again replaces its info with a fresh one whose text is empty.
            /// </summary>
            public void SetUltraToolTip(Control control) { _tips[control] = new ToolTipInfo(_tip, control); }
            /// <summary>
            /// Returns null for a control that was never registered.
            /// </summary>
            public ToolTipInfo GetUltraToolTip(Control control)
            {
                ToolTipInfo info;
                return _tips.TryGetValue(control, out info) ? info : null;
            }
        }

        public event EventHandler<EventArgs<bool>> OpenFileRequested;
        public event EventHandler ClearRequested;
        public event EventHandler LoadRunsRequested;
        public event EventHandler ProcessRequested;

        /// <summary>
        /// Neither constructor sets Adapter; while it is null the state cells keep their default
        /// formatting.
        /// </summary>
        protected IRunStateUIAdapter Adapter;
        protected UltraLabel lblSourceGrid;
        protected UltraLabel lblDestGrid;
        protected RunSummaryControl runSummaryControl1;
        protected BindingSource sourceViewBindingSource;
        protected BindingSource runViewBindingSource;
        protected ToolTipManager ultraToolTipManager1;
        protected DataGridView sourceGrid;
        protected DataGridView destGrid;
        protected Button btnGo;
        private PictureBox picIcon;

        /// <summary>
        /// Chains to the icon constructor with no image, leaving the picture box empty.
        /// </summary>
        public ProcessControl() : this(null)
        {
        }

        public ProcessControl(Image icon)
        {
            InitializeComponent();
            picIcon.Image = icon;
        }

        public GuiConfiguration GuiConfig { get; set; }

        public UserButtons GoButton { get; set; }

        /// <summary>
        /// The same text titles the new-file dialog in AskZipFile.
        /// </summary>
        protected string ButtonText
        {
            get { return btnGo.Text; }
            set { btnGo.Text = value; }
        }

        public void OnOpenFileRequested(bool newFile)
        {
            // The flag is passed on as the event's value, matching the newFile parameter of
            // AskZipFile.
            if (OpenFileRequested != null) OpenFileRequested(this, new EventArgs<bool>(newFile));
        }

        public void OnClearRequested()
        {
            if (ClearRequested != null) ClearRequested(this, EventArgs.Empty);
        }

        public void OnLoadRunsRequested()
        {
            if (LoadRunsRequested != null) LoadRunsRequested(this, EventArgs.Empty);
        }

        public void OnProcessRequested()
        {
            if (ProcessRequested != null) ProcessRequested(this, EventArgs.Empty);
        }

        /// <summary>
        /// Virtual so a derived pane can replace it; by default Go raises ProcessRequested just as
        /// the menu command does.
        /// </summary>
        protected virtual void btnGo_Click(object sender, EventArgs e)
        {
            OnProcessRequested();
        }

        /// <summary>
        /// A new file is named with its password twice; an existing one is picked, then its
        /// password is asked. Null when the user cancels.
        /// </summary>
        public virtual CaptureRunZipInfo AskZipFile(bool newFile)
        {
            if (newFile)
            {
                using (var form = new CreateProtectedFileForm { Text = ButtonText })
                    return form.ShowDialog(this) == DialogResult.OK ? new CaptureRunZipInfo { FileName = form.FileName, Password = form.Password } : null;
            }
            using (var dialog = new OpenFileDialog { Filter = "Zip|*.zip" })
            {
                // Cancelling the file dialog gives null, and so does a null answer from
                // InputBox.Show; any other answer is used as the password as is.
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return null;
                string pwd = InputBox.Show("Password", "Password of " + dialog.FileName);
                return pwd == null ? null : new CaptureRunZipInfo { FileName = dialog.FileName, Password = pwd };
            }
        }

        public void ShowError(string message)
        {
            Syrinex.Gui.Forms.GenericMessageBox.Show(this, message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>The state column shows the adapter's description of the run's state.</summary>
        private void grid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Values that are not a RunViewState, and all values while Adapter is null, pass
            // through unchanged; FormattingApplied tells the grid the description string is the
            // final display value.
            var state = e.Value as RunViewState;
            if (state != null && Adapter != null)
            {
                e.Value = Adapter.GetDescription(state);
                e.FormattingApplied = true;
            }
        }

        private void sourceViewBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // Current is null when the source list is empty, which blanks the summary line; a
            // current item that is not an IRunView does the same.
            runSummaryControl1.Run = sourceViewBindingSource.Current as IRunView;
        }

        private DataGridView NewGrid(BindingSource source)
        {
            // Columns are generated from the bound data; both grids use this same read-only,
            // full-row-select setup and the state formatting.
            var grid = new DataGridView { DataSource = source, Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill, SelectionMode = DataGridViewSelectionMode.FullRowSelect, RowHeadersVisible = false };
            grid.CellFormatting += grid_CellFormatting;
            return grid;
        }

        /// <summary>
        /// In each container the Fill control is added before the docked ones: WinForms lays out
        /// docking from the last-added control backwards, so labels, the summary line and the
        /// button bar take their edges first and the grid or split fills what remains. The split is
        /// added before the button panel for the same reason.
        /// </summary>
        private void InitializeComponent()
        {
            this.sourceViewBindingSource = new BindingSource();
            this.runViewBindingSource = new BindingSource();
            this.ultraToolTipManager1 = new ToolTipManager();
            this.lblSourceGrid = new UltraLabel { Dock = DockStyle.Top, Height = 20 };
            this.lblDestGrid = new UltraLabel { Dock = DockStyle.Top, Height = 20 };
            this.runSummaryControl1 = new RunSummaryControl { Dock = DockStyle.Bottom, Height = 20 };
            this.sourceGrid = NewGrid(this.sourceViewBindingSource);
            this.destGrid = NewGrid(this.runViewBindingSource);
            this.btnGo = new Button { Dock = DockStyle.Right, Width = 90 };
            this.picIcon = new PictureBox { Dock = DockStyle.Left, Width = 36, SizeMode = PictureBoxSizeMode.CenterImage };
            var buttonPanel = new Panel { Dock = DockStyle.Bottom, Height = 36 };
            var split = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
            this.btnGo.Click += new EventHandler(this.btnGo_Click);
            this.sourceViewBindingSource.CurrentChanged += new EventHandler(this.sourceViewBindingSource_CurrentChanged);
            buttonPanel.Controls.AddRange(new Control[] { this.btnGo, this.picIcon });
            split.Panel1.Controls.AddRange(new Control[] { this.sourceGrid, this.runSummaryControl1, this.lblSourceGrid });
            split.Panel2.Controls.AddRange(new Control[] { this.destGrid, this.lblDestGrid });
            this.ultraToolTipManager1.SetUltraToolTip(this.lblSourceGrid);
            this.ultraToolTipManager1.SetUltraToolTip(this.lblDestGrid);
            this.Controls.Add(split);
            this.Controls.Add(buttonPanel);
            this.Size = new Size(600, 400);
        }
    }

    /// <summary>
    /// One line under the source grid: the state of the selected run, with the reason of a failure.
    /// </summary>
    public class RunSummaryControl : Label
    {
        private IRunView _run;

        public IRunStateUIAdapter StateAdapter { get; set; }

        public IRunView Run
        {
            get { return _run; }
            set
            {
                _run = value;
                // Text is computed only when Run is set, so setting StateAdapter afterwards leaves
                // it unchanged; with an empty Message the format ends in a space, which Trim
                // removes.
                Text = value == null || StateAdapter == null ? string.Empty :
                    string.Format("{0}: {1} {2}", StateAdapter.GetName(value.State), StateAdapter.GetDescription(value.State), value.State.Message).Trim();
            }
        }
    }
}
