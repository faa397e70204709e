namespace DirectInstaller.Pages
{
    partial class DSIFinishPage
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            this.panelSmartSign = new System.Windows.Forms.Panel();
            this.labelSmartSignDescription = new System.Windows.Forms.Label();
            this.labelSmartSignTag = new System.Windows.Forms.Label();
            this.btnSmartSign = new System.Windows.Forms.Button();
            this.panelValidate = new System.Windows.Forms.Panel();
            this.labelValidateTag = new System.Windows.Forms.Label();
            this.btnValidate = new System.Windows.Forms.Button();
            this.panelComponents.SuspendLayout();
            this.panelSmartSign.SuspendLayout();
            this.panelValidate.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelComponents
            // 
            this.panelComponents.Controls.Add(this.panelSmartSign);
            this.panelComponents.Controls.Add(this.panelValidate);
            this.panelComponents.Margin = new System.Windows.Forms.Padding(3);
            this.panelComponents.Controls.SetChildIndex(this.panelValidate, 0);
            this.panelComponents.Controls.SetChildIndex(this.panelSmartSign, 0);
            // 
            // panelSmartSign
            // 
            this.panelSmartSign.Controls.Add(this.labelSmartSignDescription);
            this.panelSmartSign.Controls.Add(this.labelSmartSignTag);
            this.panelSmartSign.Controls.Add(this.btnSmartSign);
            this.panelSmartSign.Location = new System.Drawing.Point(6, 86);
            this.panelSmartSign.Name = "panelSmartSign";
            this.panelSmartSign.Size = new System.Drawing.Size(290, 86);
            this.panelSmartSign.TabIndex = 2;
            // 
            // labelSmartSignDescription
            // 
            this.labelSmartSignDescription.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.labelSmartSignDescription.Location = new System.Drawing.Point(0, 39);
            this.labelSmartSignDescription.Margin = new System.Windows.Forms.Padding(7);
            this.labelSmartSignDescription.Name = "labelSmartSignDescription";
            this.labelSmartSignDescription.Size = new System.Drawing.Size(290, 47);
            this.labelSmartSignDescription.TabIndex = 2;
            this.labelSmartSignDescription.Text = "labelSmartSignDescription";
            // 
            // labelSmartSignTag
            // 
            this.labelSmartSignTag.AutoSize = true;
            this.labelSmartSignTag.Location = new System.Drawing.Point(62, 18);
            this.labelSmartSignTag.Name = "labelSmartSignTag";
            this.labelSmartSignTag.Size = new System.Drawing.Size(96, 13);
            this.labelSmartSignTag.TabIndex = 1;
            this.labelSmartSignTag.Text = "labelSmartSignTag";
            // 
            // btnSmartSign
            // 
            this.btnSmartSign.Location = new System.Drawing.Point(3, 13);
            this.btnSmartSign.Name = "btnSmartSign";
            this.btnSmartSign.Size = new System.Drawing.Size(53, 23);
            this.btnSmartSign.TabIndex = 0;
            this.btnSmartSign.Text = "Sign";
            this.btnSmartSign.UseVisualStyleBackColor = true;
            this.btnSmartSign.Click += new System.EventHandler(this.btnSmartSign_Click);
            // 
            // panelValidate
            // 
            this.panelValidate.Controls.Add(this.labelValidateTag);
            this.panelValidate.Controls.Add(this.btnValidate);
            this.panelValidate.Location = new System.Drawing.Point(6, 182);
            this.panelValidate.Name = "panelValidate";
            this.panelValidate.Size = new System.Drawing.Size(290, 51);
            this.panelValidate.TabIndex = 3;
            // 
            // labelValidateTag
            // 
            this.labelValidateTag.AutoSize = true;
            this.labelValidateTag.Location = new System.Drawing.Point(62, 18);
            this.labelValidateTag.Name = "labelValidateTag";
            this.labelValidateTag.Size = new System.Drawing.Size(86, 13);
            this.labelValidateTag.TabIndex = 1;
            this.labelValidateTag.Text = "labelValidateTag";
            // 
            // btnValidate
            // 
            this.btnValidate.Location = new System.Drawing.Point(3, 13);
            this.btnValidate.Name = "btnValidate";
            this.btnValidate.Size = new System.Drawing.Size(53, 23);
            this.btnValidate.TabIndex = 0;
            this.btnValidate.Text = "Validate";
            this.btnValidate.UseVisualStyleBackColor = true;
            this.btnValidate.Click += new System.EventHandler(this.btnValidate_Click);
            // 
            // DSIFinishPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "DSIFinishPage";
            this.panelComponents.ResumeLayout(false);
            this.panelComponents.PerformLayout();
            this.panelSmartSign.ResumeLayout(false);
            this.panelSmartSign.PerformLayout();
            this.panelValidate.ResumeLayout(false);
            this.panelValidate.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Panel panelSmartSign;
        private System.Windows.Forms.Label labelSmartSignTag;
        private System.Windows.Forms.Button btnSmartSign;
        private System.Windows.Forms.Label labelSmartSignDescription;
        private System.Windows.Forms.Panel panelValidate;
        private System.Windows.Forms.Label labelValidateTag;
        private System.Windows.Forms.Button btnValidate;
    }
}
