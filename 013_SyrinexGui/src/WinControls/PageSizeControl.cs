/*
 * A Windows Forms control that lets the user pick a page size from a group of radio buttons, or
 * enter a custom width and height in two text boxes. Each public property keeps a backing field,
 * but the controls hold the current state. The setters store the value and push it into the
 * controls. The getters rebuild the field from the controls before returning it. The constructor
 * must call InitializeComponent before setting either property, because both setters write to
 * controls that it creates.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Syrinex.Gui.WinControls
{
    /// <summary>
    /// Summary description for PageSizeControl.
    /// </summary>
    public class PageSizeControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Overwritten from the radio buttons on every read of PageSize, so it only reflects the
        /// last value set or read.
        /// </summary>
        private PageSize _pageSize;
        /// <summary>
        /// Overwritten from the two text boxes on every read of CustomSize.
        /// </summary>
        private Size _customSize;
        private System.Windows.Forms.RadioButton ledgerRadioButton;
        private System.Windows.Forms.RadioButton execRadioButton;
        private System.Windows.Forms.RadioButton tabloidRadioButton;
        private System.Windows.Forms.RadioButton legalRadioButton;
        private System.Windows.Forms.RadioButton letterRadioButton;
        private System.Windows.Forms.RadioButton customRadioButton;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.RadioButton a4RadioButton;
        private System.Windows.Forms.RadioButton a3RadioButton;
        private System.Windows.Forms.RadioButton statementRadioButton;
        private System.Windows.Forms.TextBox custWidthBox;
        private System.Windows.Forms.TextBox custHeightBox;
        private System.Windows.Forms.GroupBox groupBox1;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public PageSizeControl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Checks the A3 radio button as the starting selection.
            this.PageSize = PageSize.A3;
            // Replaces the designer text "0.0" in both boxes with "0". Int32.Parse accepts "0" but
            // rejects "0.0", so an untouched box now reads back as 0 without an error box.
            this.CustomSize = new Size(0, 0);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the base class disposes the child
            // controls it holds.
            if (disposing)
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ledgerRadioButton = new System.Windows.Forms.RadioButton();
            this.execRadioButton = new System.Windows.Forms.RadioButton();
            this.tabloidRadioButton = new System.Windows.Forms.RadioButton();
            this.legalRadioButton = new System.Windows.Forms.RadioButton();
            this.letterRadioButton = new System.Windows.Forms.RadioButton();
            this.customRadioButton = new System.Windows.Forms.RadioButton();
            this.label6 = new System.Windows.Forms.Label();
            this.custWidthBox = new System.Windows.Forms.TextBox();
            this.custHeightBox = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.a4RadioButton = new System.Windows.Forms.RadioButton();
            this.a3RadioButton = new System.Windows.Forms.RadioButton();
            this.statementRadioButton = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ledgerRadioButton
            // 
            this.ledgerRadioButton.Location = new System.Drawing.Point(160, 16);
            this.ledgerRadioButton.Name = "ledgerRadioButton";
            this.ledgerRadioButton.Size = new System.Drawing.Size(128, 24);
            this.ledgerRadioButton.TabIndex = 19;
            this.ledgerRadioButton.Text = "Ledger (17\"x11\")";
            // 
            // execRadioButton
            // 
            this.execRadioButton.Location = new System.Drawing.Point(8, 64);
            this.execRadioButton.Name = "execRadioButton";
            this.execRadioButton.Size = new System.Drawing.Size(144, 24);
            this.execRadioButton.TabIndex = 18;
            this.execRadioButton.Text = "Executive (7.25\"x10.5\")";
            // 
            // tabloidRadioButton
            // 
            this.tabloidRadioButton.Location = new System.Drawing.Point(160, 40);
            this.tabloidRadioButton.Name = "tabloidRadioButton";
            this.tabloidRadioButton.Size = new System.Drawing.Size(128, 24);
            this.tabloidRadioButton.TabIndex = 17;
            this.tabloidRadioButton.Text = "Tabloid (11\"x17\")";
            // 
            // legalRadioButton
            // 
            this.legalRadioButton.Location = new System.Drawing.Point(8, 40);
            this.legalRadioButton.Name = "legalRadioButton";
            this.legalRadioButton.Size = new System.Drawing.Size(128, 24);
            this.legalRadioButton.TabIndex = 16;
            this.legalRadioButton.Text = "Legal (8.5\"x14\")";
            // 
            // letterRadioButton
            // 
            this.letterRadioButton.Location = new System.Drawing.Point(8, 16);
            this.letterRadioButton.Name = "letterRadioButton";
            this.letterRadioButton.TabIndex = 15;
            this.letterRadioButton.Text = "Letter (8.5\"x11\")";
            // 
            // customRadioButton
            // 
            this.customRadioButton.Location = new System.Drawing.Point(8, 112);
            this.customRadioButton.Name = "customRadioButton";
            this.customRadioButton.Size = new System.Drawing.Size(64, 24);
            this.customRadioButton.TabIndex = 23;
            this.customRadioButton.Text = "Custom";
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(144, 120);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(48, 16);
            this.label6.TabIndex = 24;
            this.label6.Text = "mm    X";
            // 
            // custWidthBox
            // 
            this.custWidthBox.Location = new System.Drawing.Point(80, 112);
            this.custWidthBox.Name = "custWidthBox";
            this.custWidthBox.Size = new System.Drawing.Size(64, 20);
            this.custWidthBox.TabIndex = 25;
            this.custWidthBox.Text = "0.0";
            // 
            // custHeightBox
            // 
            this.custHeightBox.Location = new System.Drawing.Point(200, 112);
            this.custHeightBox.Name = "custHeightBox";
            this.custHeightBox.Size = new System.Drawing.Size(64, 20);
            this.custHeightBox.TabIndex = 26;
            this.custHeightBox.Text = "0.0";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(264, 120);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(24, 16);
            this.label5.TabIndex = 27;
            this.label5.Text = "mm";
            // 
            // a4RadioButton
            // 
            this.a4RadioButton.Location = new System.Drawing.Point(8, 88);
            this.a4RadioButton.Name = "a4RadioButton";
            this.a4RadioButton.Size = new System.Drawing.Size(136, 24);
            this.a4RadioButton.TabIndex = 22;
            this.a4RadioButton.Text = "A4 (210mm x 297mm)";
            // 
            // a3RadioButton
            // 
            this.a3RadioButton.Location = new System.Drawing.Point(160, 88);
            this.a3RadioButton.Name = "a3RadioButton";
            this.a3RadioButton.Size = new System.Drawing.Size(136, 24);
            this.a3RadioButton.TabIndex = 21;
            this.a3RadioButton.Text = "A3 (297mm x 420mm)";
            // 
            // statementRadioButton
            // 
            this.statementRadioButton.Location = new System.Drawing.Point(160, 64);
            this.statementRadioButton.Name = "statementRadioButton";
            this.statementRadioButton.Size = new System.Drawing.Size(136, 24);
            this.statementRadioButton.TabIndex = 20;
            this.statementRadioButton.Text = "Statement (5.5\"x8.5\")";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ledgerRadioButton);
            this.groupBox1.Controls.Add(this.execRadioButton);
            this.groupBox1.Controls.Add(this.tabloidRadioButton);
            this.groupBox1.Controls.Add(this.legalRadioButton);
            this.groupBox1.Controls.Add(this.letterRadioButton);
            this.groupBox1.Controls.Add(this.customRadioButton);
            this.groupBox1.Controls.Add(this.custWidthBox);
            this.groupBox1.Controls.Add(this.custHeightBox);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.a4RadioButton);
            this.groupBox1.Controls.Add(this.a3RadioButton);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.statementRadioButton);
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(304, 144);
            this.groupBox1.TabIndex = 28;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Page Size";
            // 
            // PageSizeControl
            // 
            this.Controls.Add(this.groupBox1);
            this.Name = "PageSizeControl";
            this.Size = new System.Drawing.Size(304, 144);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        #region Public Methods

        /// <summary>
        /// CustomSize
        /// </summary>
        public Size CustomSize
        {
            get
            {
                // Each read parses the text boxes again, so a bad entry brings up the error box on
                // every read.
                UpdateCustomSize();
                return _customSize;
            }
            set
            {
                _customSize = value;
                UpdateCustomSizeBoxes();
            }
        }

        /// <summary>
        /// PageSize
        /// </summary>
        public PageSize PageSize
        {
            get
            {
                // Each read derives the value from whichever radio button is checked now.
                UpdatePageSize();
                return _pageSize;
            }
            set
            {
                _pageSize = value;
                // The radio buttons share one group box, so checking one of them unchecks the
                // others.
                UpdateRadioButtons();
            }
        }

        #endregion

        #region Private Methods

        private void UpdateCustomSizeBoxes()
        {
            // Only whole numbers are written, so the boxes can be parsed back by UpdateCustomSize.
            custWidthBox.Text = _customSize.Width.ToString();
            custHeightBox.Text = _customSize.Height.ToString() ;
        }

        private void UpdateCustomSize()
        {
            _customSize = new Size(0, 0);
            // Width is parsed before height, so a failure keeps what was already parsed. For
            // example, a width of "210" and a height of "abc" give a size of 210 by 0 after the
            // message. A bad width gives 0 by 0.
            try
            {
                _customSize.Width = System.Int32.Parse(custWidthBox.Text);
                _customSize.Height = System.Int32.Parse(custHeightBox.Text);
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("Invalid value for custom size.", "Invalid Value", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void UpdatePageSize()
        {
            // Acts as a fallback, so the result is A3 if no button is checked.
            _pageSize = PageSize.A3; 
            // The order of the tests matters only if more than one button is checked, and the
            // shared group box prevents that.
            if (a3RadioButton.Checked) 
            { 
                _pageSize = PageSize.A3; 
            } 
            else if (a4RadioButton.Checked) 
            { 
                _pageSize = PageSize.A4; 
            } 
            else if (customRadioButton.Checked) 
            { 
                _pageSize = PageSize.Custom;
            } 
            else if (execRadioButton.Checked) 
            { 
                _pageSize = PageSize.Executive; 
            } 
            else if (ledgerRadioButton.Checked) 
            { 
                _pageSize = PageSize.Ledger; 
            } 
            else if (legalRadioButton.Checked) 
            { 
                _pageSize = PageSize.Legal; 
            } 
            else if (letterRadioButton.Checked) 
            { 
                _pageSize = PageSize.Letter; 
            } 
            else if (statementRadioButton.Checked) 
            { 
                _pageSize = PageSize.Statement; 
            } 
            else if (tabloidRadioButton.Checked) 
            { 
                _pageSize = PageSize.Tabloid; 
            } 
        }

        private void UpdateRadioButtons()
        {
            // A value with no matching case leaves the buttons as they were. The next read of
            // PageSize then returns the checked button's size, not the value that was set.
            switch (_pageSize) 
            {
                case PageSize.A3: 
                    a3RadioButton.Checked = true; 
                    break; 
                case PageSize.A4: 
                    a4RadioButton.Checked = true; 
                    break; 
                case PageSize.Custom: 
                    customRadioButton.Checked = true; 
                    break; 
                case PageSize.Executive: 
                    execRadioButton.Checked = true; 
                    break; 
                case PageSize.Ledger: 
                    ledgerRadioButton.Checked = true; 
                    break; 
                case PageSize.Legal: 
                    legalRadioButton.Checked = true; 
                    break; 
                case PageSize.Letter: 
                    letterRadioButton.Checked = true; 
                    break; 
                case PageSize.Statement: 
                    statementRadioButton.Checked = true; 
                    break; 
                case PageSize.Tabloid: 
                    tabloidRadioButton.Checked = true; 
                    break; 
            } 
        }

        #endregion
    }
}
