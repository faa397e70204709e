namespace Syrinex.Install.Gui.Pages
{
    partial class FinishPage
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.labelInstallResult = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonViewLog = new System.Windows.Forms.Button();
            this.panelComponents.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pageDescription
            // 
            this.pageDescription.Description = "";
            this.pageDescription.Size = new System.Drawing.Size(302, 21);
            // 
            // panelComponents
            // 
            this.panelComponents.Controls.Add(this.panel1);
            this.panelComponents.Controls.Add(this.labelInstallResult);
            this.panelComponents.Padding = new System.Windows.Forms.Padding(6);
            this.panelComponents.Size = new System.Drawing.Size(302, 313);
            // 
            // labelInstallResult
            // 
            this.labelInstallResult.AutoSize = true;
            this.labelInstallResult.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelInstallResult.Location = new System.Drawing.Point(6, 6);
            this.labelInstallResult.Margin = new System.Windows.Forms.Padding(3, 10, 3, 0);
            this.labelInstallResult.Name = "labelInstallResult";
            this.labelInstallResult.Size = new System.Drawing.Size(35, 13);
            this.labelInstallResult.TabIndex = 0;
            this.labelInstallResult.Text = "label1";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.buttonViewLog);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(6, 19);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(290, 61);
            this.panel1.TabIndex = 1;
            // 
            // buttonViewLog
            // 
            this.buttonViewLog.AutoSize = true;
            this.buttonViewLog.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.buttonViewLog.BackColor = System.Drawing.SystemColors.Control;
            this.buttonViewLog.Location = new System.Drawing.Point(3, 19);
            this.buttonViewLog.Name = "buttonViewLog";
            this.buttonViewLog.Size = new System.Drawing.Size(53, 23);
            this.buttonViewLog.TabIndex = 0;
            this.buttonViewLog.Text = "button1";
            this.buttonViewLog.UseVisualStyleBackColor = false;
            this.buttonViewLog.Click += new System.EventHandler(this.buttonViewLog_Click);
            // 
            // FinishPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "FinishPage";
            this.Size = new System.Drawing.Size(302, 334);
            this.panelComponents.ResumeLayout(false);
            this.panelComponents.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label labelInstallResult;
        private System.Windows.Forms.Button buttonViewLog;
    }
}
