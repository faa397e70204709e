namespace Syrinex.Gui.Ultra.Controls
{
    partial class CurrencyEditor
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Infragistics.Win.UltraWinEditors.UltraTextEditor _textBox;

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
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            this._textBox = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            ((System.ComponentModel.ISupportInitialize)(this._textBox)).BeginInit();
            this.SuspendLayout();
            // 
            // _textBox
            // 
            appearance1.TextHAlign = Infragistics.Win.HAlign.Right;
            this._textBox.Appearance = appearance1;
            this._textBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._textBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._textBox.Location = new System.Drawing.Point(0, 0);
            this._textBox.Name = "_textBox";
            this._textBox.ShowInkButton = Infragistics.Win.ShowInkButton.Never;
            this._textBox.ShowOverflowIndicator = true;
            this._textBox.Size = new System.Drawing.Size(288, 21);
            this._textBox.TabIndex = 0;
            this._textBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this._textBox_KeyDown);
            this._textBox.AfterExitEditMode += new System.EventHandler(this._textBox_AfterExitEditMode);
            this._textBox.AfterEnterEditMode += new System.EventHandler(this._textBox_AfterEnterEditMode);
            this._textBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._textBox_KeyPress);
            // 
            // CurrencyEditor
            // 
            this.Controls.Add(this._textBox);
            this.Name = "CurrencyEditor";
            this.Size = new System.Drawing.Size(288, 21);
            this.Resize += new System.EventHandler(this.CurrencyEditor_Resize);
            ((System.ComponentModel.ISupportInitialize)(this._textBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
