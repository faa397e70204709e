/*
 * Offers a dialog listing the configured scanners that report themselves available, plus a device
 * id and its length, and hands those values to RegistrationManager. RegisterClient shows the form
 * and calls Register, which registers the client, caches the result and then reads the cached
 * registration back, so the caller gets what was stored.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Syrinex.Direct.DepositGateway.Configuration;

namespace Syrinex.Direct.Branch.UI
{
    /// <summary>
    /// Registers this client with the capture engine: the scanner it uses, its device id and the
    /// length of that id.
    /// </summary>
    public class RegistrationForm : Form
    {
        private ComboBox cboScanner;
        private NumericUpDown numDeviceId;
        private NumericUpDown numDeviceIdLength;
        private Button btnOk;
        private Button btnCancel;

        public RegistrationForm()
        {
            InitializeComponent();
        }

        public Scanner SelectedScanner { get { return cboScanner.SelectedItem as Scanner; } }
        public int DeviceId { get { return (int)numDeviceId.Value; } set { numDeviceId.Value = value; } }
        public int DeviceIdLength { get { return (int)numDeviceIdLength.Value; } set { numDeviceIdLength.Value = value; } }

        /// <summary>
        /// Asks for the registration and registers the client; the registration is cached in the
        /// configuration folder and applied to the manager. Null when the user cancels.
        /// </summary>
        public static BranchClientRegistration RegisterClient(IWin32Window owner, BranchManager mgr)
        {
            using (var form = new RegistrationForm())
            {
                // With no available scanner the list is empty, SelectedScanner is null and even OK
                // returns null, as Cancel does.
                form.cboScanner.DataSource = mgr.Configs.BranchConfig.Scanners.Where(s => s.IsAvailable).ToList();
                if (form.ShowDialog(owner) != DialogResult.OK || form.SelectedScanner == null)
                    return null;
                return Register(mgr, form.SelectedScanner.ScannerId, form.DeviceId, form.DeviceIdLength);
            }
        }

        public static BranchClientRegistration Register(BranchManager mgr, Guid scannerId, int deviceId, int deviceIdLength)
        {
            var regMgr = new RegistrationManager(mgr);
            regMgr.CacheRegistration(regMgr.RegisterClient(scannerId, deviceId, deviceIdLength));
            return regMgr.ReadRegistration();
        }

        private void InitializeComponent()
        {
            var lblScanner = new Label { Text = "Scanner", Location = new System.Drawing.Point(12, 15), Size = new System.Drawing.Size(100, 20) };
            var lblDeviceId = new Label { Text = "Device Id", Location = new System.Drawing.Point(12, 45), Size = new System.Drawing.Size(100, 20) };
            var lblLength = new Label { Text = "Device Id Length", Location = new System.Drawing.Point(12, 75), Size = new System.Drawing.Size(100, 20) };
            this.cboScanner = new ComboBox { Name = "cboScanner", DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Description", Location = new System.Drawing.Point(115, 12), Size = new System.Drawing.Size(200, 21) };
            this.numDeviceId = new NumericUpDown { Name = "numDeviceId", Maximum = 999999999, Location = new System.Drawing.Point(115, 42), Size = new System.Drawing.Size(120, 20) };
            this.numDeviceIdLength = new NumericUpDown { Name = "numDeviceIdLength", Minimum = BranchClientRegistration.MinDeviceIdLength, Maximum = 9, Location = new System.Drawing.Point(115, 72), Size = new System.Drawing.Size(120, 20) };
            this.btnOk = new Button { Name = "btnOk", Text = "Register", DialogResult = DialogResult.OK, Location = new System.Drawing.Point(159, 105), Size = new System.Drawing.Size(75, 23) };
            this.btnCancel = new Button { Name = "btnCancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new System.Drawing.Point(240, 105), Size = new System.Drawing.Size(75, 23) };
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(330, 140);
            this.Controls.AddRange(new Control[] { lblScanner, this.cboScanner, lblDeviceId, this.numDeviceId, lblLength, this.numDeviceIdLength, this.btnOk, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Register Client";
        }
    }
}
