using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Syrinex.Direct.Configuration;
using Syrinex.Direct.Messaging;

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

        /// <summary>Shows the messages last set, in the colours of the GUI configuration.</summary>
        public void UpdateDisplay()
        {
            if (GuiConfig != null)
                lblTitle.BackColor = GuiConfig.ToolbarHighlightColor.Color;
            Grid.Rows.Clear();
            foreach (var m in Messages ?? new MessageTransmission[0])
                Grid.Rows.Add(m.TransmissionDate, m.Content == null ? string.Empty : m.Content.GetType().Name,
                    m.Content == null ? string.Empty : m.Content.BranchName, m.Content == null ? string.Empty : m.Content.Status.ToString(),
                    m.Content == null ? m.CaptureServerName : m.Content.CreatedBy);
            lblTitle.Text = string.Format("Messages ({0})", Grid.Rows.Count);
        }
    }
}

namespace Syrinex.Direct.Branch
{
    using Syrinex.Direct.Gui.Controls;

    /// <summary>
    /// Fills the Messages pane from the capture engine when the pane is activated.
    /// </summary>
    public class RescanMessageController
    {
        public static Image SplashImage;
        private readonly ImageRescanRequestControl _control;
        private BranchManager _manager;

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
    }
}
