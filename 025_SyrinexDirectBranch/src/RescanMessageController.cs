using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Syrinex.Direct.Configuration;
using Syrinex.Direct.Gui.Forms;
using Syrinex.Direct.Messaging;
using Syrinex.Direct.Utility;
using Syrinex.Gui.Forms;

namespace Syrinex.Direct.Gui.Controls
{
    /// <summary>
    /// The Messages pane: the messages the capture engine holds for this client, such as image
    /// rescan requests.
    /// </summary>
    public class ImageRescanRequestControl : UserControl
    {
        public readonly DataGridView Grid;
        private readonly Label lblTitle;

        public ImageRescanRequestControl()
        {
            lblTitle = new Label { Dock = DockStyle.Top, Height = 24, Text = "Messages", Font = new Font(Font, FontStyle.Bold) };
            Grid = new DataGridView { Name = "Grid", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill, SelectionMode = DataGridViewSelectionMode.FullRowSelect };
            foreach (var c in new[] { "Received", "Type", "Branch", "Status", "From" })
                Grid.Columns.Add(c, c);
            Controls.Add(Grid);
            Controls.Add(lblTitle);
        }

        public GuiConfiguration GuiConfig { get; set; }

        public MessageTransmission[] Messages { get; set; }

        /// <summary>The message of the row the user selected, if any.</summary>
        public Syrinex.Direct.Messaging.Message SelectedMessage
        {
            get { return Grid.CurrentRow == null ? null : ((MessageTransmission)Grid.CurrentRow.Tag).Content; }
        }

        /// <summary>Shows the messages last set, in the colours of the GUI configuration.</summary>
        public void UpdateDisplay()
        {
            if (GuiConfig != null)
                lblTitle.BackColor = GuiConfig.ToolbarHighlightColor.Color;
            Grid.Rows.Clear();
            foreach (var m in Messages ?? new MessageTransmission[0])
                Grid.Rows[Grid.Rows.Add(m.TransmissionDate, m.Content == null ? string.Empty : m.Content.GetType().Name,
                    m.Content == null ? string.Empty : m.Content.BranchName, m.Content == null ? string.Empty : m.Content.Status.ToString(),
                    m.Content == null ? m.CaptureServerName : m.Content.CreatedBy)].Tag = m;
            lblTitle.Text = string.Format("Messages ({0})", Grid.Rows.Count);
        }
    }
}

namespace Syrinex.Direct.Branch
{
    using Syrinex.Direct.Gui.Controls;

    /// <summary>
    /// Fills the Messages pane from the capture engine when the pane is activated, and answers the
    /// selected image rescan request from its Action menu: Scan opens the engine's run that holds
    /// the request's item and rescans that item, Complete sends the rescanned images back, Reject
    /// sends the reason it can't be done.
    /// </summary>
    public class RescanMessageController
    {
        public static Image SplashImage;
        private readonly ImageRescanRequestControl _control;
        private BranchManager _manager;
        private BranchCaptureControl _captureControl;
        private RescanRequest _request;

        public RescanMessageController(ImageRescanRequestControl control, BranchManager mgr)
        {
            _control = control;
            _manager = mgr;
        }

        /// <summary>The run opened from a message, if any; capture clears it when it holds the same run.</summary>
        public CaptureRun Run { get; private set; }

        public void Activate(BranchManager mgr, BranchCaptureControl captureControl, ImageRescanRequestControl control)
        {
            _manager = mgr;
            _captureControl = captureControl;
            try
            {
                control.Messages = mgr.Adapter.GetClientMessages();
            }
            catch (Exception x)
            {
                Auditor.LogError(x);
                control.Messages = null;
            }
            captureControl.MainForm.SetMessageCount(control.Messages == null ? 0 : control.Messages.Length);
        }

        public void OnToolClick(string key)
        {
            try
            {
                switch (key)
                {
                    case "MessageScan": Scan(); break;
                    case "MessageComplete": Complete(); break;
                    case "MessageReject": Reject(); break;
                }
            }
            catch (Exception x)
            {
                Auditor.LogError(x);
                GenericMessageBox.Show(_control, x.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Loads the run that holds the selected request's item and has the scanner rescan the
        /// item: the next cheque fed replaces its images.
        /// </summary>
        public void Scan()
        {
            var request = _control.SelectedMessage as RescanRequest;
            if (request == null || request.Item == null)
                return;
            CaptureRun run = _manager.Adapter.GetCaptureRun(_manager.Adapter.GetItemRunId(request.Item.Id));
            if (run == null || !run.Items.Contains(request.Item.Id))
                throw new ApplicationException("The capture engine holds no run with the item to rescan.");
            CaptureItemBase item = run.Items[request.Item.Id];
            _manager.CacheCurrentRunId = false;
            _manager.Run = Run = run;
            _manager.SelectedGroup = run.Groups.Cast<CaptureGroup>().First(g => g.Items.Contains(item.Id));
            _request = request;
            _manager.ItemRescanRequested(this, new CaptureItemEventArgs(item));
        }

        /// <summary>Answers the request opened by Scan with its item's rescanned images.</summary>
        public void Complete()
        {
            if (_request == null || _manager.Run != Run)
                return;
            CaptureItemBase item = Run.Items[_request.Item.Id];
            if (!item.ReplaceImage)
                throw new ApplicationException("Scan the item before completing the request.");
            _manager.DataRepository.SubmitMessage(RescanRequestCompleteMessage.NewMessage(_request, item, _manager.Adapter.Username));
            _request = null;
            Refresh();
        }

        /// <summary>Answers the selected request with the reason the user gives for not rescanning.</summary>
        public void Reject()
        {
            var request = _control.SelectedMessage as RescanRequest;
            if (request == null)
                return;
            string reason = InputBox.Show("Reject", "Why can't the item be rescanned?");
            if (string.IsNullOrEmpty(reason))
                return;
            _manager.DataRepository.SubmitMessage(RescanRequestRejectMessage.NewMessage(request, reason, _manager.Adapter.Username));
            Refresh();
        }

        private void Refresh()
        {
            Activate(_manager, _captureControl, _control);
            _control.UpdateDisplay();
        }
    }
}
