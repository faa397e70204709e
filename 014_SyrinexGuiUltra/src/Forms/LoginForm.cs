/*
 * Login dialog that collects a username and password, and optionally a company ID or a new
 * password, confirmation and email, for the caller to read back through its properties. The caller
 * sets properties such as Image, NoticeText, MessageUrl and CompanyID before showing the form;
 * each setter either stores a value or resizes one of the panels stacked down the form. OnLoad
 * then navigates the embedded browser, sums the panel heights into the client size and places
 * focus. When the form is shown, a non-empty security message appears as a warning box, and focus
 * is placed again afterwards. Username and Password are cached in fields that the ValueChanged
 * handlers keep equal to the typed text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win;
using Syrinex.Gui.Ultra.Properties;

namespace Syrinex.Gui.Ultra.Forms
{
    /// <summary>
    /// A form used to login to the system.
    /// </summary>
    public class LoginForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Height given to _webPanelPanel whenever MessageUrl is non-empty; an empty URL collapses
        /// that panel to 0.
        /// </summary>
        const int _webBoxHeight = 200; // Height of _webbox.
        /// <summary>
        /// _username and _password are kept current by the ValueChanged handlers and by the
        /// property setters, so the getters never read the boxes.
        /// </summary>
        string _username = String.Empty;
        string _password = String.Empty;
        string _url = String.Empty;
        bool _showChangePasswordFields = false;
        /// <summary>
        /// Read by SetFocus and UpdateFormSize; the CompanyID setter turns it on.
        /// </summary>
        bool _enableCompanyId = false;
        /// <summary>
        /// These three values record the designer layout and are used to restore it whenever the
        /// change-password fields are hidden.
        /// </summary>
        Point _originalUserNameBoxLocation = Point.Empty;
        Size _originalUserNameBoxSize = Size.Empty;
        Size _originalPasswordLabelSize = Size.Empty;
        protected UltraTextEditor usernameBox;
        private UltraTextEditor passwordBox;
        private UltraButton okButton;
        private UltraButton cancelButton;
        private System.Windows.Forms.PictureBox pictureBox;
        private UltraLabel messageLabel;
        private UltraLabel usernameLabel;
        private UltraLabel passwordLabel;

        private System.Windows.Forms.TextBox _noticeBox;
        private System.Windows.Forms.Panel pnlCompanyID;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel _webPanel;
        private System.Windows.Forms.Panel _webPanelPanel;
        private System.Windows.Forms.WebBrowser _webBox;
        private System.Windows.Forms.Panel panelButtons;
        private UltraGroupBox _noticePanel;

        private UltraLabel newPasswordLabel;
        private UltraTextEditor newPasswordBox;
        private UltraLabel confirmPasswordLabel;
        private UltraTextEditor confirmPasswordBox;
        private UltraLabel ulblCompanyID;
        protected UltraTextEditor companyIDbox;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        private string _securityMessage = String.Empty;
        protected UltraTextEditor EmailBox;
        private UltraLabel lblEmail;

        /// <summary>
        /// Constructor.
        /// </summary>
        public LoginForm()
        {
            InitializeComponent();
            // These reads must come after InitializeComponent and before ShowChangePasswordFields
            // is set. The hidden branch of SetPasswordChangeVisibility copies them back, so
            // reading them later would give empty points and zero sizes.
            _originalUserNameBoxLocation = usernameBox.Location;
            _originalUserNameBoxSize = usernameBox.Size;
            _originalPasswordLabelSize = passwordLabel.Size;
            // Applies the compact two-row layout: panel2 becomes 48 high and the extra fields are
            // hidden.
            this.ShowChangePasswordFields = false;
            // With no image, the picture box collapses to height 0 at the current client width
            // (300), so it adds nothing to the height sum in UpdateFormSize.
            Image = null;
        }
        
        #region IDisposable Members

        /// <summary>
        /// Clean up any resources before closing.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// InitializeComponent.
        /// </summary>
        private void InitializeComponent()
        {
            var appearance1 = new Infragistics.Win.Appearance();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(LoginForm));
            var appearance2 = new Infragistics.Win.Appearance();
            var appearance3 = new Infragistics.Win.Appearance();
            var appearance4 = new Infragistics.Win.Appearance();
            var appearance5 = new Infragistics.Win.Appearance();
            var appearance6 = new Infragistics.Win.Appearance();
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.usernameBox = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.passwordBox = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.okButton = new Infragistics.Win.Misc.UltraButton();
            this.cancelButton = new Infragistics.Win.Misc.UltraButton();
            this.messageLabel = new Infragistics.Win.Misc.UltraLabel();
            this.usernameLabel = new Infragistics.Win.Misc.UltraLabel();
            this.passwordLabel = new Infragistics.Win.Misc.UltraLabel();
            this._noticeBox = new System.Windows.Forms.TextBox();
            this.pnlCompanyID = new System.Windows.Forms.Panel();
            this.companyIDbox = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ulblCompanyID = new Infragistics.Win.Misc.UltraLabel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.EmailBox = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblEmail = new Infragistics.Win.Misc.UltraLabel();
            this.confirmPasswordLabel = new Infragistics.Win.Misc.UltraLabel();
            this.confirmPasswordBox = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.newPasswordLabel = new Infragistics.Win.Misc.UltraLabel();
            this.newPasswordBox = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this._webPanel = new System.Windows.Forms.Panel();
            this._webBox = new System.Windows.Forms.WebBrowser();
            this._webPanelPanel = new System.Windows.Forms.Panel();
            this.panelButtons = new System.Windows.Forms.Panel();
            this._noticePanel = new Infragistics.Win.Misc.UltraGroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.usernameBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.passwordBox)).BeginInit();
            this.pnlCompanyID.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.companyIDbox)).BeginInit();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.EmailBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.confirmPasswordBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.newPasswordBox)).BeginInit();
            this._webPanel.SuspendLayout();
            this._webPanelPanel.SuspendLayout();
            this.panelButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._noticePanel)).BeginInit();
            this._noticePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBox
            // 
            this.pictureBox.BackColor = System.Drawing.SystemColors.Window;
            this.pictureBox.InitialImage = null;
            this.pictureBox.Location = new System.Drawing.Point(0, 0);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new System.Drawing.Size(300, 150);
            this.pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox.TabIndex = 0;
            this.pictureBox.TabStop = false;
            // 
            // usernameBox
            // 
            this.usernameBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.usernameBox.Location = new System.Drawing.Point(82, 0);
            this.usernameBox.Name = "usernameBox";
            this.usernameBox.Size = new System.Drawing.Size(210, 21);
            this.usernameBox.TabIndex = 0;
            this.usernameBox.ValueChanged += new System.EventHandler(this.usernameBox_ValueChanged);
            // 
            // passwordBox
            // 
            this.passwordBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.passwordBox.Location = new System.Drawing.Point(82, 23);
            this.passwordBox.Name = "passwordBox";
            this.passwordBox.PasswordChar = '•';
            this.passwordBox.Size = new System.Drawing.Size(210, 21);
            this.passwordBox.TabIndex = 1;
            this.passwordBox.ValueChanged += new System.EventHandler(this.passwordBox_ValueChanged);
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(136, 7);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 25);
            this.okButton.TabIndex = 0;
            this.okButton.Text = "&Ok";
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(217, 7);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 25);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "&Cancel";
            // 
            // messageLabel
            // 
            appearance1.AlphaLevel = ((short)(255));
            appearance1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance1.BackColor2 = System.Drawing.SystemColors.Control;
            appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance1.ForeColor = System.Drawing.Color.Navy;
            appearance1.Image = ((object)(resources.GetObject("appearance1.Image")));
            appearance1.TextVAlignAsString = "Middle";
            this.messageLabel.Appearance = appearance1;
            this.messageLabel.BackColorInternal = System.Drawing.SystemColors.Control;
            this.messageLabel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.messageLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.messageLabel.Location = new System.Drawing.Point(0, 127);
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Padding = new System.Drawing.Size(5, 0);
            this.messageLabel.Size = new System.Drawing.Size(300, 33);
            this.messageLabel.TabIndex = 0;
            this.messageLabel.Text = "Please Enter Login Information";
            // 
            // usernameLabel
            // 
            appearance2.TextVAlignAsString = "Middle";
            this.usernameLabel.Appearance = appearance2;
            this.usernameLabel.Location = new System.Drawing.Point(5, 0);
            this.usernameLabel.Name = "usernameLabel";
            this.usernameLabel.Size = new System.Drawing.Size(64, 21);
            this.usernameLabel.TabIndex = 0;
            this.usernameLabel.Text = "UserName";
            // 
            // passwordLabel
            // 
            appearance3.TextVAlignAsString = "Middle";
            this.passwordLabel.Appearance = appearance3;
            this.passwordLabel.Location = new System.Drawing.Point(5, 23);
            this.passwordLabel.Name = "passwordLabel";
            this.passwordLabel.Size = new System.Drawing.Size(64, 21);
            this.passwordLabel.TabIndex = 1;
            this.passwordLabel.Text = "Password";
            // 
            // _noticeBox
            // 
            this._noticeBox.BackColor = System.Drawing.SystemColors.Control;
            this._noticeBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._noticeBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._noticeBox.Location = new System.Drawing.Point(5, 2);
            this._noticeBox.Multiline = true;
            this._noticeBox.Name = "_noticeBox";
            this._noticeBox.ReadOnly = true;
            this._noticeBox.Size = new System.Drawing.Size(289, 0);
            this._noticeBox.TabIndex = 0;
            this._noticeBox.TabStop = false;
            // 
            // pnlCompanyID
            // 
            this.pnlCompanyID.Controls.Add(this.companyIDbox);
            this.pnlCompanyID.Controls.Add(this.ulblCompanyID);
            this.pnlCompanyID.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlCompanyID.Location = new System.Drawing.Point(0, 160);
            this.pnlCompanyID.Name = "pnlCompanyID";
            this.pnlCompanyID.Size = new System.Drawing.Size(300, 27);
            this.pnlCompanyID.TabIndex = 0;
            // 
            // companyIDbox
            // 
            this.companyIDbox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.companyIDbox.Location = new System.Drawing.Point(82, 4);
            this.companyIDbox.Name = "companyIDbox";
            this.companyIDbox.Size = new System.Drawing.Size(210, 21);
            this.companyIDbox.TabIndex = 1;
            // 
            // ulblCompanyID
            // 
            appearance4.TextVAlignAsString = "Middle";
            this.ulblCompanyID.Appearance = appearance4;
            this.ulblCompanyID.Location = new System.Drawing.Point(5, 4);
            this.ulblCompanyID.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.ulblCompanyID.Name = "ulblCompanyID";
            this.ulblCompanyID.Size = new System.Drawing.Size(74, 20);
            this.ulblCompanyID.TabIndex = 0;
            this.ulblCompanyID.Text = "Company Id";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.EmailBox);
            this.panel2.Controls.Add(this.lblEmail);
            this.panel2.Controls.Add(this.confirmPasswordLabel);
            this.panel2.Controls.Add(this.confirmPasswordBox);
            this.panel2.Controls.Add(this.newPasswordLabel);
            this.panel2.Controls.Add(this.newPasswordBox);
            this.panel2.Controls.Add(this.passwordLabel);
            this.panel2.Controls.Add(this.passwordBox);
            this.panel2.Controls.Add(this.usernameLabel);
            this.panel2.Controls.Add(this.usernameBox);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 187);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(300, 119);
            this.panel2.TabIndex = 0;
            // 
            // EmailBox
            // 
            this.EmailBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.EmailBox.Location = new System.Drawing.Point(135, 94);
            this.EmailBox.Name = "EmailBox";
            this.EmailBox.Size = new System.Drawing.Size(157, 21);
            this.EmailBox.TabIndex = 7;
            this.EmailBox.Visible = false;
            // 
            // lblEmail
            // 
            this.lblEmail.Location = new System.Drawing.Point(5, 95);
            this.lblEmail.Name = "lblEmail";
            this.lblEmail.Size = new System.Drawing.Size(64, 21);
            this.lblEmail.TabIndex = 6;
            this.lblEmail.Text = "Email";
            this.lblEmail.Visible = false;
            // 
            // confirmPasswordLabel
            // 
            appearance5.TextVAlignAsString = "Middle";
            this.confirmPasswordLabel.Appearance = appearance5;
            this.confirmPasswordLabel.Location = new System.Drawing.Point(5, 67);
            this.confirmPasswordLabel.Name = "confirmPasswordLabel";
            this.confirmPasswordLabel.Size = new System.Drawing.Size(122, 23);
            this.confirmPasswordLabel.TabIndex = 5;
            this.confirmPasswordLabel.Text = "Confirm New Password";
            this.confirmPasswordLabel.Visible = false;
            // 
            // confirmPasswordBox
            // 
            this.confirmPasswordBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.confirmPasswordBox.Location = new System.Drawing.Point(135, 69);
            this.confirmPasswordBox.Name = "confirmPasswordBox";
            this.confirmPasswordBox.PasswordChar = '•';
            this.confirmPasswordBox.Size = new System.Drawing.Size(157, 21);
            this.confirmPasswordBox.TabIndex = 4;
            this.confirmPasswordBox.Visible = false;
            // 
            // newPasswordLabel
            // 
            appearance6.TextVAlignAsString = "Middle";
            this.newPasswordLabel.Appearance = appearance6;
            this.newPasswordLabel.Location = new System.Drawing.Point(5, 46);
            this.newPasswordLabel.Name = "newPasswordLabel";
            this.newPasswordLabel.Size = new System.Drawing.Size(84, 23);
            this.newPasswordLabel.TabIndex = 3;
            this.newPasswordLabel.Text = "New Password";
            this.newPasswordLabel.Visible = false;
            // 
            // newPasswordBox
            // 
            this.newPasswordBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.newPasswordBox.Location = new System.Drawing.Point(135, 46);
            this.newPasswordBox.Name = "newPasswordBox";
            this.newPasswordBox.PasswordChar = '•';
            this.newPasswordBox.Size = new System.Drawing.Size(157, 21);
            this.newPasswordBox.TabIndex = 2;
            this.newPasswordBox.Visible = false;
            // 
            // _webPanel
            // 
            this._webPanel.Controls.Add(this._webBox);
            this._webPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._webPanel.Location = new System.Drawing.Point(0, 0);
            this._webPanel.Name = "_webPanel";
            this._webPanel.Size = new System.Drawing.Size(300, 0);
            this._webPanel.TabIndex = 8;
            // 
            // _webBox
            // 
            this._webBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._webBox.Location = new System.Drawing.Point(0, 0);
            this._webBox.Name = "_webBox";
            this._webBox.Size = new System.Drawing.Size(300, 0);
            this._webBox.TabIndex = 0;
            this._webBox.TabStop = false;
            // 
            // _webPanelPanel
            // 
            this._webPanelPanel.Controls.Add(this._webPanel);
            this._webPanelPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._webPanelPanel.Location = new System.Drawing.Point(0, 306);
            this._webPanelPanel.Name = "_webPanelPanel";
            this._webPanelPanel.Size = new System.Drawing.Size(300, 0);
            this._webPanelPanel.TabIndex = 8;
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.cancelButton);
            this.panelButtons.Controls.Add(this.okButton);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Location = new System.Drawing.Point(0, 306);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(300, 38);
            this.panelButtons.TabIndex = 9;
            // 
            // _noticePanel
            // 
            this._noticePanel.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Extended;
            this._noticePanel.ContentPadding.Bottom = 2;
            this._noticePanel.ContentPadding.Left = 2;
            this._noticePanel.ContentPadding.Right = 2;
            this._noticePanel.ContentPadding.Top = 2;
            this._noticePanel.Controls.Add(this._noticeBox);
            this._noticePanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._noticePanel.Location = new System.Drawing.Point(0, 306);
            this._noticePanel.Name = "_noticePanel";
            this._noticePanel.Size = new System.Drawing.Size(300, 0);
            this._noticePanel.TabIndex = 10;
            // 
            // LoginForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(300, 344);
            this.ControlBox = false;
            this.Controls.Add(this.messageLabel);
            this.Controls.Add(this.pnlCompanyID);
            this.Controls.Add(this.pictureBox);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this._webPanelPanel);
            this.Controls.Add(this._noticePanel);
            this.Controls.Add(this.panelButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(255, 150);
            this.Name = "LoginForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Login";
            this.TopMost = true;
            this.Shown += new System.EventHandler(this.ShowSecurityMessage);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.usernameBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.passwordBox)).EndInit();
            this.pnlCompanyID.ResumeLayout(false);
            this.pnlCompanyID.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.companyIDbox)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.EmailBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.confirmPasswordBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.newPasswordBox)).EndInit();
            this._webPanel.ResumeLayout(false);
            this._webPanelPanel.ResumeLayout(false);
            this.panelButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._noticePanel)).EndInit();
            this._noticePanel.ResumeLayout(false);
            this._noticePanel.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Show security message.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="args">Arguments.</param>
        void ShowSecurityMessage(object sender, EventArgs args)
        {
            // A null or empty message skips the box. SetFocus runs in both cases because a modal
            // box takes focus away from the form.
            if (SecurityMessage != null && SecurityMessage != String.Empty)
            {
                MessageBox.Show(SecurityMessage, Resources.TitleUnsecureConnection, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
            SetFocus();
        }

        void SetFocus() 
        {
            // When the company ID is enabled, its box is the first field, so it gets focus ahead
            // of the username.
            if (EnableCompanyId)
            {
                companyIDbox.Focus();
            }
            else
            {
                usernameBox.Focus();
            }
        }

        /// <summary>
        /// Show password expiration warning.
        /// </summary>
        /// <param name="daysTillExpiration">Days till expiration.</param>
        /// <returns>Value.</returns>
        public bool ShowPasswordExpirationWarning(int daysTillExpiration)
        {
            string warningMessage;
            // A value of 0 is shown as expiring tomorrow. Any other value is inserted into the
            // formatted text, for example 5 gives the five-day message.
            if (daysTillExpiration == 0)
            {
                warningMessage = Resources.MessagePasswordExpiringTomorrow;
            }
            else
            {
                warningMessage = String.Format(Resources.MessagePasswordExpiringInDays, daysTillExpiration);
            }
            // The result is true only if the user picks Yes. No is the default button, so pressing
            // Enter answers No.
            return DialogResult.Yes == MessageBox.Show(warningMessage, Resources.TitlePasswordExpiring, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
        }

        /// <summary>
        /// Show password expired message.
        /// </summary>
        public void ShowPasswordExpiredMessage()
        {
            MessageBox.Show(Resources.MessagePasswordExpired, Resources.TitlePasswordExpired, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Show password expired message.
        /// </summary>
        /// <param name="reason">Reason.</param>
        public void ShowPasswordExpiredMessage(string reason)
        {
            // The reason text fills the placeholder in the resource format string.
            string warningMessage = String.Format(Resources.MessagePasswordExpiredReason, reason);
            MessageBox.Show(warningMessage, Resources.TitlePasswordExpired, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Get/set password.
        /// </summary>
        public string Password
        {
            get 
            {
                return _password;
            }
            set
            {
                _password = value;
                passwordBox.Text = value;
            }
        }

        /// <summary>
        /// Get/set username.
        /// </summary>
        public string Username
        {
            get
            {
                return _username;
            }
            set
            {
                _username = value;
                usernameBox.Text = value;
            }
        }

        /// <summary>
        /// Get/set company ID.
        /// </summary>
        public string CompanyID
        {
            get
            {
                // Unlike Username and Password, this getter reads the text box directly, so no
                // cached copy is involved.
                return companyIDbox.Text;
            }
            set
            {
                companyIDbox.Text = value;
                // Any assignment, even an empty string, enables the company ID. That moves focus
                // to its box and, at load, gives its panel height.
                EnableCompanyId = true;
            }
        }

        /// <summary>
        /// Get/set enable company ID.
        /// </summary>
        public bool EnableCompanyId
        {
            get
            {
                return _enableCompanyId;
            }
            set
            {
                // Only the flag is stored here. The company panel height changes only when
                // UpdateFormSize runs from OnLoad.
                _enableCompanyId = value;
            }
        }

        /// <summary>
        /// Get/set the image.
        /// </summary>
        public Image Image
        {
            get
            {
                return pictureBox.Image;
            }
            set
            {
                pictureBox.Image = value;
                if (value == null)
                {
                    // The picture box is not docked, so its width later becomes the form width in
                    // UpdateFormSize. Height 0 removes it from the vertical sum.
                    pictureBox.Size = new Size(ClientSize.Width, 0);
                }
                else
                {
                    // The width never drops below MinimumSize.Width (255). For example, a 200x80
                    // image gives 255x80 and a 400x80 image gives 400x80.
                    pictureBox.Size = new Size(Math.Max(MinimumSize.Width, value.Width), value.Height);
                }
            }
        }

        /// <summary>
        /// Get/set the notice text.
        /// </summary>
        public string NoticeText
        {
            get
            {
                return _noticeBox.Text;
            }
            set
            {
                _noticeBox.Text = value;
                // The height is the text measured at the box width minus 20, plus 18. Text
                // measuring 30 pixels high gives a panel of 48. Empty text collapses the panel to
                // 0.
                _noticePanel.Height = String.IsNullOrEmpty(value) ? 0 : (int)CreateGraphics().MeasureString(_noticeBox.Text, _noticeBox.Font, _noticeBox.Width - 20).Height + 18;
            }
        }

        /// <summary>
        /// Get/set the title label.
        /// </summary>
        public string TitleText
        {
            set
            {
                // Sets the window caption. The property has no getter.
                Text = value;
            }
        }

        /// <summary>
        /// Get/set the message label.
        /// </summary>
        public string MessageLabel
        {
            set
            {
                messageLabel.Text = value;
            }
        }

        /// <summary>
        /// Get/set the message label icon.
        /// </summary>
        public Image MessageLabelImage
        {
            set
            {
                // Replaces the image on the label's designer Appearance object, so the label's
                // other appearance settings stay as they are.
                messageLabel.Appearance.Image = value;
            }
        }
        
        /// <summary>
        /// Get/set the security message.
        /// </summary>
        public string SecurityMessage
        {
            get
            {
                return _securityMessage;
            }
            set
            {
                _securityMessage = value;
            }
        }

        /// <summary>
        /// Get/set the URL for displaying user instructions.
        /// </summary>
        public string MessageUrl
        {   
            get
            {
                return _url;
            }
            set
            {
                _url = value;
                // Only the panel height changes here. Navigation happens in OnLoad, and the client
                // size is recalculated only there as well.
                _webPanelPanel.Height = String.IsNullOrEmpty(_url) ? 0 : _webBoxHeight;
            }
        }
        
        /// <summary>
        /// Get/set whether to include the password change fields.
        /// </summary>
        public bool ShowChangePasswordFields
        {
            get
            {
                return _showChangePasswordFields;
            }
            set
            {
                _showChangePasswordFields = value;
                // Applies the field layout immediately rather than waiting for load.
                SetPasswordChangeVisibility();
            }
        }

        /// <summary>
        /// Get/set the new password.
        /// </summary>
        public string NewPassword
        {
            get
            {
                return newPasswordBox.Text;
            }
            set
            {
                newPasswordBox.Text = value;
            }
        }
        /// <summary>
        /// Get/set the Email.
        /// </summary>
        public string Email
        {
            get
            {
                return EmailBox.Text;
            }
            set
            {
                EmailBox.Text = value;
            }
        }

        /// <summary>
        /// Get/set the confirm new password label.
        /// </summary>
        public string ConfirmNewPassword
        {
            get
            {
                return confirmPasswordBox.Text;
            }
            set
            {
                confirmPasswordBox.Text = value;
            }
        }

        /// <summary>
        /// On load.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad (e);
            // Any exception from Navigate is discarded, so the form still sizes itself and takes
            // focus.
            try
            {
                if (!String.IsNullOrEmpty(_url))
                {
                    _webBox.Navigate(_url);
                }
            }
            catch
            {
            }
            // Runs after every pre-show setter has fixed its panel height, because the form height
            // is derived from those heights.
            UpdateFormSize();
            SetFocus();
        }

        private void usernameBox_ValueChanged(object sender, EventArgs e)
        {
            // Keeps the cached username equal to what is typed, so the Username getter reflects
            // user edits.
            _username = usernameBox.Text;
        }

        private void passwordBox_ValueChanged(object sender, EventArgs e)
        {
            // Keeps the cached password equal to what is typed, so the Password getter reflects
            // user edits.
            _password = passwordBox.Text;
        }

        /// <summary>
        /// Shows or hides the new-password, confirm and email rows together, then resizes and
        /// realigns the shared boxes to match.
        /// </summary>
        private void SetPasswordChangeVisibility()
        {
            newPasswordLabel.Visible = _showChangePasswordFields;
            newPasswordBox.Visible = _showChangePasswordFields;
            confirmPasswordLabel.Visible = _showChangePasswordFields;
            confirmPasswordBox.Visible = _showChangePasswordFields;
            EmailBox.Visible = _showChangePasswordFields;
            lblEmail.Visible = _showChangePasswordFields;

            // While a password change is in progress, the username box cannot be edited.
            usernameBox.Enabled = !_showChangePasswordFields;
            if (_showChangePasswordFields)
            {
                // A height of 117 fits the email row at Y 94 to 115. The existing boxes take the
                // new-password box width (157) and X (135) so all inputs line up past the wider
                // labels.
                panel2.Height = 117;
                usernameBox.Size = newPasswordBox.Size;
                passwordBox.Size = newPasswordBox.Size;
                companyIDbox.Size = newPasswordBox.Size;
                passwordLabel.Size = newPasswordLabel.Size;
                usernameBox.Location = new Point(newPasswordBox.Location.X, usernameBox.Location.Y);
                passwordBox.Location = new Point(newPasswordBox.Location.X, passwordBox.Location.Y);
                companyIDbox.Location = new Point(newPasswordBox.Location.X, companyIDbox.Location.Y);
                // The password box now holds the current password, so its label switches to the
                // old-password text.
                passwordLabel.Text = Resources.LabelOldPassword;
            }
            else
            {
                // A height of 48 fits the two rows at Y 0 and 23, each 21 high. Sizes and X
                // positions return to the values captured in the constructor.
                panel2.Height = 48;
                usernameBox.Size = _originalUserNameBoxSize;
                passwordBox.Size = _originalUserNameBoxSize;
                companyIDbox.Size = _originalUserNameBoxSize;
                passwordLabel.Size = _originalPasswordLabelSize;
                usernameBox.Location = new Point(_originalUserNameBoxLocation.X, usernameBox.Location.Y);
                passwordBox.Location = new Point(_originalUserNameBoxLocation.X, passwordBox.Location.Y);
                companyIDbox.Location = new Point(_originalUserNameBoxLocation.X, companyIDbox.Location.Y);
                passwordLabel.Text = Resources.LabelPassword;
            }
        }

        /// <summary>
        /// Updates the form dimensions
        /// </summary>
        private void UpdateFormSize()
        {
            if (EnableCompanyId)
            {
                // 27 matches the designer height of the company panel, which holds a box at Y 4
                // that is 21 high.
                pnlCompanyID.Height = 27;
            }
            else
            {
                pnlCompanyID.Height = 0;
            }
            // Width follows the picture box, and height is the sum of every stacked part. With
            // defaults and no image, URL, notice or company ID, the height is 0+0+38+48+33+0+0 =
            // 119 at width 300.
            ClientSize = new Size(pictureBox.Width, _webPanelPanel.Height + _noticePanel.Height + this.panelButtons.Height + panel2.Height + messageLabel.Height + pictureBox.Height + pnlCompanyID.Height);
        }
    }
}
