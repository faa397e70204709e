/*
 * Shows a top-most countdown dialog that warns the current Run will be submitted automatically and
 * lets the user cancel it. The constructor starts a one-second timer. Each tick lowers the
 * countdown and rewrites the message. Once the count drops below zero, the form hides, raises
 * TimedOut, marks itself timed out and closes. The FormClosing handler stops the timer and raises
 * Canceled for any close that the time-out path did not cause, such as the Cancel button or the
 * Escape key.
 */
using System;
using System.Windows.Forms;

namespace Syrinex.Direct.Branch.UI
{
    /// <summary>
    /// A form that pops-up when Branch is sitting in the Run Status screen and is about to auto-submit a Run.
    /// </summary>
    public class AutoSubmitWarningForm : Form
    {
        /// <summary>
        /// Seconds left before the time-out; the tick handler lets it reach -1 before it acts.
        /// </summary>
        protected int _countdownSeconds = 30;
        /// <summary>
        /// Set only by the time-out path, so FormClosing can tell a time-out from a cancel.
        /// </summary>
        protected bool _timedOut;
        protected uint _idleMinutes = 10;
        protected Timer _timer = new Timer();

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnCancel;
        private Infragistics.Win.Misc.UltraLabel ulblWarningMsg;
        private System.Windows.Forms.PictureBox pictureBox1;

        public AutoSubmitWarningForm() : this(30, new TimeSpan(0,10,0))
        {
        }

        public AutoSubmitWarningForm(uint warningTimeInSeconds, TimeSpan idleTime)
        {
            InitializeComponent();

            // Rounded up for the message, so an idle time of 90 seconds shows as 2 minutes.
            _idleMinutes = (uint)Math.Ceiling(idleTime.TotalMinutes);
            // With 30, the message starts at 30 and counts down to 0; the 31st tick takes the
            // count to -1 and times out, about 31 seconds after construction.
            _countdownSeconds = (int)warningTimeInSeconds;

            _timer.Interval = 1000;
            _timer.Tick += _timer_Tick;
            _timer.Start();

            // Replaces the designer's placeholder text with the real counts before the form is
            // shown.
            UpdateWarningMessage();

            pictureBox1.Image = System.Drawing.SystemIcons.Warning.ToBitmap();
        }

        /// <summary>
        /// Raised after the cancel button has been pressed or the form has been closed.
        /// </summary>
        public event EventHandler Canceled;

        /// <summary>
        /// Raised only after the count-down timer has run out and the form has been automatically closed.
        /// </summary>
        public event EventHandler TimedOut;

        protected virtual void _timer_Tick(object sender, EventArgs e)
        {
            _countdownSeconds--;

            if (_countdownSeconds < 0)
            {
                _timer.Stop();

                this.Hide();

                // _timedOut is set after the TimedOut handlers return but before Close, so the
                // FormClosing handler that Close triggers skips Canceled.
                if (TimedOut != null)
                    TimedOut(this, EventArgs.Empty);

                _timedOut = true;

                this.Close();
            }
            else
                UpdateWarningMessage();
        }

        protected virtual void UpdateWarningMessage()
        {
            ulblWarningMsg.Text = "WARNING: The current Run has had no activity for " + this._idleMinutes.ToString() + " minutes and will be automatically submitted in " + this._countdownSeconds.ToString() + " seconds.  Select Cancel to stop this process and return to the current Run.";
        }


        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void AutoSubmitWarningForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            _timer.Stop();

            // Any close other than the time-out path counts as a cancel, including Escape through
            // CancelButton, since the form has no control box.
            if (!_timedOut)
            {
                if (Canceled != null)
                    Canceled(this, EventArgs.Empty);
            }

        }



        #region IDisposable Members

        protected override void Dispose(bool disposing)
        {
            // Stops the timer so no further ticks touch the form while it is being disposed.
            _timer.Stop();

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.btnCancel = new System.Windows.Forms.Button();
            this.ulblWarningMsg = new Infragistics.Win.Misc.UltraLabel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(119, 69);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // ulblWarningMsg
            // 
            this.ulblWarningMsg.Location = new System.Drawing.Point(60, 12);
            this.ulblWarningMsg.Name = "ulblWarningMsg";
            this.ulblWarningMsg.Size = new System.Drawing.Size(241, 51);
            this.ulblWarningMsg.TabIndex = 2;
            this.ulblWarningMsg.Text = "WARNING: The current Run has had no activity for 10 minutes and will be automatically submitted in 30 seconds.  Select Cancel to stop this process and return to the current Run.";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(12, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(35, 35);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 3;
            this.pictureBox1.TabStop = false;
            // 
            // AutoSubmitWarningForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(313, 104);
            this.ControlBox = false;
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.ulblWarningMsg);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AutoSubmitWarningForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Auto-Submit Warning";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AutoSubmitWarningForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
        
    }




}
