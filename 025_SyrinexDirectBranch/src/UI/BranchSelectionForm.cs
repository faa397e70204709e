/*
 * Lets the user choose a branch group and then one of that group's branches, returning both by
 * name. SetData binds the groups first. Changing the group rebinds the branch list, and choosing a
 * branch enables OK. SetSelectionByName preselects by name and only works after SetData.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Syrinex.Direct.DepositGateway.Configuration;

namespace Syrinex.Direct.Gui.Forms
{
    /// <summary>
    /// Picks a branch group and one of its branches from the institution's configuration.
    /// </summary>
    public class BranchSelectionForm : Form
    {
        private ComboBox cboGroup;
        private ComboBox cboBranch;
        private Label lblGroup;
        private Label lblBranch;
        private Button btnOk;
        private Button btnCancel;
        /// <summary>
        /// Kept so the group handler gives the rebound branch list the same DisplayMember that
        /// SetData chose.
        /// </summary>
        private bool _showDescriptions;

        public BranchSelectionForm()
        {
            InitializeComponent();
        }

        public string SelectedBranchGroup
        {
            get { var g = cboGroup.SelectedItem as LightWeightBranchGroupObject; return g == null ? null : g.Name; }
        }

        public string SelectedBranch
        {
            get { var b = cboBranch.SelectedItem as LightWeightBranchObject; return b == null ? null : b.Name; }
        }

        /// <summary>
        /// Lists the institution's branch groups; showDescriptions shows descriptions in place of
        /// names.
        /// </summary>
        public void SetData(LightWeightBranchInstitutionObject institution, bool showDescriptions)
        {
            _showDescriptions = showDescriptions;
            Text = "Select Branch - " + institution.Name;
            cboGroup.DisplayMember = cboBranch.DisplayMember = showDescriptions ? "Description" : "Name";
            cboGroup.DataSource = institution.BranchGroups.ToList();
        }

        public void SetSelectionByName(string groupName, string branchName)
        {
            // The group is set first because its change rebinds cboBranch, and only after that can
            // the branch be looked up; a name with no match yields null and clears that selection.
            cboGroup.SelectedItem = cboGroup.Items.Cast<LightWeightBranchGroupObject>().FirstOrDefault(g => g.Name == groupName);
            cboBranch.SelectedItem = cboBranch.Items.Cast<LightWeightBranchObject>().FirstOrDefault(b => b.Name == branchName);
        }

        private void cboGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            var group = cboGroup.SelectedItem as LightWeightBranchGroupObject;
            // A null group leaves the branch list empty, which in turn disables OK.
            cboBranch.DataSource = group == null ? null : group.Branches.ToList();
            cboBranch.DisplayMember = _showDescriptions ? "Description" : "Name";
        }

        private void cboBranch_SelectedIndexChanged(object sender, EventArgs e)
        {
            // OK stays disabled without a branch, so an OK result comes with a selected branch.
            btnOk.Enabled = cboBranch.SelectedItem != null;
        }

        private void InitializeComponent()
        {
            this.lblGroup = new Label { Text = "Branch Group", Location = new System.Drawing.Point(12, 15), Size = new System.Drawing.Size(90, 20) };
            this.cboGroup = new ComboBox { Name = "cboGroup", DropDownStyle = ComboBoxStyle.DropDownList, Location = new System.Drawing.Point(105, 12), Size = new System.Drawing.Size(200, 21) };
            this.lblBranch = new Label { Text = "Branch", Location = new System.Drawing.Point(12, 45), Size = new System.Drawing.Size(90, 20) };
            this.cboBranch = new ComboBox { Name = "cboBranch", DropDownStyle = ComboBoxStyle.DropDownList, Location = new System.Drawing.Point(105, 42), Size = new System.Drawing.Size(200, 21) };
            this.btnOk = new Button { Name = "btnOk", Text = "OK", DialogResult = DialogResult.OK, Enabled = false, Location = new System.Drawing.Point(149, 75), Size = new System.Drawing.Size(75, 23) };
            this.btnCancel = new Button { Name = "btnCancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new System.Drawing.Point(230, 75), Size = new System.Drawing.Size(75, 23) };
            this.cboGroup.SelectedIndexChanged += new EventHandler(this.cboGroup_SelectedIndexChanged);
            this.cboBranch.SelectedIndexChanged += new EventHandler(this.cboBranch_SelectedIndexChanged);
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(320, 110);
            this.Controls.AddRange(new Control[] { this.lblGroup, this.cboGroup, this.lblBranch, this.cboBranch, this.btnOk, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = this.MinimizeBox = false;
            this.Text = "Select Branch";
        }
    }
}
