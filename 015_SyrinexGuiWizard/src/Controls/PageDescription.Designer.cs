using System.Windows.Forms;

namespace Syrinex.Gui.Wizard.Controls;

partial class PageDescription
{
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
    private Label DescriptionLabel;

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        DescriptionLabel = new Label();
        SuspendLayout();
        // 
        // DescriptionLabel
        // 
        DescriptionLabel.AutoSize = true;
        DescriptionLabel.Location = new System.Drawing.Point(1, 2);
        DescriptionLabel.Margin = new Padding(1);
        DescriptionLabel.Name = "DescriptionLabel";
        DescriptionLabel.Size = new System.Drawing.Size(114, 17);
        DescriptionLabel.TabIndex = 0;
        DescriptionLabel.Text = "DescriptionLabel";
        // 
        // PageDescription
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
        AutoScaleMode = AutoScaleMode.Font;
        AutoSize = true;
        Controls.Add(DescriptionLabel);
        Margin = new Padding(0);
        Name = "PageDescription";
        Padding = new Padding(1, 2, 1, 6);
        Size = new System.Drawing.Size(287, 26);
        ResumeLayout(false);
        PerformLayout();
    }
    #endregion
}
