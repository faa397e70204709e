/*
 * Shows a small modal box with a marquee bar while a BackgroundWorker runs. The worker starts only
 * once the box is shown, Cancel only asks the worker to stop, and the completion handler records
 * any error and closes the box, after which ShowForm rethrows that error wrapped in an
 * ApplicationException.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Syrinex.Direct.Branch.UI
{
    /// <summary>
    /// A modal "working" box: it starts the worker when shown, offers Cancel, and closes when the
    /// worker completes.
    /// </summary>
    public class WorkerOpForm : Form
    {
        /// <summary>The second colour of the box's gradient; the main form sets it from its GUI configuration.</summary>
        public static Color Color2 = SystemColors.ActiveCaption;

        private readonly BackgroundWorker _worker;
        private Exception _error;
        private Label lblText;
        private ProgressBar progressBar;
        private Button btnCancel;

        public WorkerOpForm(BackgroundWorker worker, string text)
        {
            InitializeComponent();
            _worker = worker;
            lblText.Text = text;
            btnCancel.Enabled = worker.WorkerSupportsCancellation;
            // Attached before OnShown starts the worker, so the completion is always seen; the
            // error is stored before Close ends ShowDialog, where ShowForm reads it.
            worker.RunWorkerCompleted += (s, e) => { _error = e.Error; Close(); };
        }

        /// <summary>
        /// Shows the box over parent until the worker ends; an exception of the work is rethrown
        /// here.
        /// </summary>
        public static void ShowForm(Control parent, BackgroundWorker worker, string text)
        {
            using (var form = new WorkerOpForm(worker, text))
            {
                form.ShowDialog(parent == null ? null : parent.FindForm());
                // A cancelled or successful run leaves _error null and returns normally.
                if (form._error != null)
                    throw new ApplicationException(form._error.Message, form._error);
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Starting here rather than in the constructor means the box is already visible when
            // the work begins.
            _worker.RunWorkerAsync();
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            using (var brush = new System.Drawing.Drawing2D.LinearGradientBrush(ClientRectangle, BackColor, Color2, 90f))
                e.Graphics.FillRectangle(brush, ClientRectangle);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Disabled after one click so cancellation is asked once; the box stays until the
            // worker completes.
            btnCancel.Enabled = false;
            _worker.CancelAsync();
        }

        private void InitializeComponent()
        {
            this.lblText = new Label();
            this.progressBar = new ProgressBar();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblText.BackColor = Color.Transparent;
            this.lblText.Location = new Point(12, 12);
            this.lblText.Size = new Size(276, 20);
            this.progressBar.Location = new Point(12, 38);
            this.progressBar.Size = new Size(276, 18);
            this.progressBar.Style = ProgressBarStyle.Marquee;
            this.btnCancel.Location = new Point(213, 64);
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.ClientSize = new Size(300, 96);
            this.ControlBox = false;
            this.Controls.AddRange(new Control[] { this.lblText, this.progressBar, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Working";
            this.ResumeLayout(false);
        }
    }
}
