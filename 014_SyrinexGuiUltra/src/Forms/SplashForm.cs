using System;
using System.Drawing;
using System.Threading;
using System.Diagnostics;
using System.Windows.Forms;
using System.ComponentModel;
using System.Resources;

namespace Syrinex.Gui.Ultra.Forms
{
    /// <summary>
    /// A generic splash form with a background image, label, and progress bar.  SplashForm can be show
    /// while a long process is executing.
    /// </summary>
    public class SplashForm : System.Windows.Forms.Form
    {
        #region Members

        // Private
        private delegate void SetMessageCallback(string value);
        private delegate void SetProgressCallback(int value);
        private delegate void SetTransparancyCallback(Color value);
        private delegate void SetControlsBackColorCallback(Color value);
        private delegate void SetControlsBackColor2Callback(Color value);
        private delegate void SetLabelForeColorCallback(Color value);
        private delegate void SetProgressMaxCallback(int value);
        private delegate void SetShowProgressPercentCallback(bool value);
        private delegate void SetShowProgressCallback(bool value);

        // Protected
        protected const int _fadeTimerInterval = 15;

        // Private Static
        private static System.Drawing.Image _image = null;
        /// <summary>
        /// These static fields outlive any one form. Values set before the form exists are kept
        /// here, and ShowForm replays them onto the new instance.
        /// </summary>
        private static string _message = String.Empty;
        private static int _progress = 0;
        private static SplashForm _splashForm = null;
        private static System.Threading.Thread _thread = null;
        private static double _opacityIncrement = .04;
        private static System.Drawing.Color _transparancy;
        private static int _max = 100;
        private static System.Drawing.Color _controlsBackColor = SystemColors.ControlLightLight;
        private static System.Drawing.Color _controlsBackColor2 = SystemColors.ControlDarkDark;
        private static System.Drawing.Color _labelForeColor = Color.MediumBlue;
        private static bool _showPercent = true;
        private static bool _showProgress = true;
        private static bool _autoProgress = false;
        private static System.Drawing.Icon _icon = null;

        // Private
        private Infragistics.Win.UltraWinEditors.UltraPictureBox _pictureBox;
        private Infragistics.Win.UltraWinProgressBar.UltraProgressBar _progressBar;
        private System.Windows.Forms.Timer _fadeTimer;
        private System.ComponentModel.IContainer components;
        private Infragistics.Win.Misc.UltraLabel _messageLabel;
        private System.Windows.Forms.Timer _autoProgressTimer;

        #endregion Members

        #region Constructors

        /// <summary>
        /// Private default constructor
        /// </summary>
        private SplashForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            _pictureBox.Image = _pictureBox.Image;

            // Start the cross-fade timer for startup
            StartFade();
            // This timer always runs. Each tick checks AutoProgress, so switching auto progress on
            // later needs no restart.
            _autoProgressTimer.Start();
        }

        #endregion Constructors

        #region Static Properties

        /// <summary>
        /// The image used to draw the form background
        /// </summary>
        public static System.Drawing.Image Image
        {
            get { return SplashForm._image; }
            set { SplashForm._image = value; }
        }

        /// <summary>
        /// The Maximum value of the Progress 
        /// </summary>
        public static int Max
        {
            get { return SplashForm._max; }
            set { SetProgressMax(value); }
        }

        /// <summary>
        /// The text message to display
        /// </summary>
        public static string Message
        {
            get { return SplashForm._message; }
            set { SetMessage(value); }
        }

        /// <summary>
        /// Controls how fast or slow the form fades in when the form loads
        /// </summary>
        public static double OpacityIncrement
        {
            get { return SplashForm._opacityIncrement; }
            set { SetOpacityIncrement(value); }
        }

        /// <summary>
        /// The current progress
        /// </summary>
        public static int Progress
        {
            get { return SplashForm._progress; }
            set { SetProgress(value); }
        }

        /// <summary>
        /// The current SplashForm instance
        /// </summary>
        public static SplashForm Current
        {
            get { return SplashForm._splashForm; }
        }

        /// <summary>
        /// The transparancy to use when creating gradients
        /// </summary>
        public static System.Drawing.Color Transparancy
        {
            get { return SplashForm._transparancy; }
            set { SetTransparancy(value); }
        }

        /// <summary>
        /// The backcolor for all the controls.
        /// </summary>
        public static System.Drawing.Color ControlsBackColor
        {
            get { return SplashForm._controlsBackColor; }
            set { SetControlsBackColor(value); }
        }

        /// <summary>
        /// The backcolor gradient for all the controls
        /// </summary>
        public static System.Drawing.Color ControlsBackColor2
        {
            get { return SplashForm._controlsBackColor2; }
            set { SetControlsBackColor2(value); }
        }

        /// <summary>
        /// The forecolor for the label
        /// </summary>
        public static System.Drawing.Color LabelForeColor
        {
            get { return SplashForm._labelForeColor; }
            set { SetLabelForeColor(value); }
        }

        /// <summary>
        /// Is the SplashForm visible
        /// </summary>
        public static bool IsVisible
        {
            get { return (SplashForm._splashForm != null); }
        }

        /// <summary>
        /// Show the progress as text
        /// </summary>
        public static bool ShowProgressPercent
        {
            get { return SplashForm._showPercent; }
            set { SetShowProgressPercent(value); }
        }

        /// <summary>
        /// Show the progress bar?
        /// </summary>
        public static bool ShowProgress
        {
            get { return SplashForm._showProgress; }
            set { SetShowProgress(value); }
        }

        /// <summary>
        /// Automatic Progress bar?
        /// </summary>
		public static bool AutoProgress
		{
			get { return SplashForm._autoProgress;}
			set { SetAutoProgress(value); }
		}

		#endregion Static Properties
		#region IDisposable Members

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion IDisposable Members
        #region Windows Form Designer code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SplashForm));
            this._fadeTimer = new System.Windows.Forms.Timer(this.components);
            this._messageLabel = new Infragistics.Win.Misc.UltraLabel();
            this._progressBar = new Infragistics.Win.UltraWinProgressBar.UltraProgressBar();
            this._pictureBox = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
            this._autoProgressTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // _fadeTimer
            // 
            this._fadeTimer.Tick += new System.EventHandler(this.fadeTime_Tick);
            // 
            // _messageLabel
            // 
            appearance1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance1.BackColor2 = System.Drawing.SystemColors.ControlDarkDark;
            appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance1.FontData.BoldAsString = "False";
            appearance1.FontData.Name = "Arial";
            appearance1.FontData.SizeInPoints = 9F;
            appearance1.ForeColor = System.Drawing.Color.MediumBlue;
            appearance1.TextVAlign = Infragistics.Win.VAlign.Middle;
            this._messageLabel.Appearance = appearance1;
            this._messageLabel.BackColor = System.Drawing.Color.WhiteSmoke;
            this._messageLabel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._messageLabel.Location = new System.Drawing.Point(0, 172);
            this._messageLabel.Name = "_messageLabel";
            this._messageLabel.Padding = new System.Drawing.Size(2, 0);
            this._messageLabel.Size = new System.Drawing.Size(472, 20);
            this._messageLabel.TabIndex = 2;
            this._messageLabel.Text = "Loading...";
            // 
            // _progressBar
            // 
            appearance4.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            appearance4.BackColor2 = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            this._progressBar.Appearance = appearance4;
            this._progressBar.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this._progressBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            appearance2.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance2.BackColor2 = System.Drawing.Color.MediumBlue;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            this._progressBar.FillAppearance = appearance2;
            this._progressBar.Location = new System.Drawing.Point(0, 152);
            this._progressBar.Name = "_progressBar";
            this._progressBar.PercentFormat = "";
            this._progressBar.SegmentWidth = 1;
            this._progressBar.Size = new System.Drawing.Size(472, 20);
            this._progressBar.Step = 1;
            this._progressBar.SupportThemes = false;
            this._progressBar.TabIndex = 1;
            this._progressBar.Text = "[Formatted]";
            this._progressBar.Value = 50;
            // 
            // _pictureBox
            // 
            appearance9.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.BackwardDiagonal;
            this._pictureBox.Appearance = appearance9;
            this._pictureBox.AutoSize = true;
            this._pictureBox.BackColor = System.Drawing.Color.Transparent;
            this._pictureBox.BorderShadowColor = System.Drawing.Color.Empty;
            this._pictureBox.DefaultImage = ((System.Drawing.Image)(resources.GetObject("_pictureBox.DefaultImage")));
            this._pictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._pictureBox.Image = resources.GetObject("_pictureBox.Image");
            this._pictureBox.Location = new System.Drawing.Point(0, 0);
            this._pictureBox.Name = "_pictureBox";
            this._pictureBox.ScaleImage = Infragistics.Win.ScaleImage.Always;
            this._pictureBox.Size = new System.Drawing.Size(472, 152);
            this._pictureBox.TabIndex = 0;
            this._pictureBox.ImageChanged += new System.EventHandler(this._pictureBox_ImageChanged);
            // 
            // _autoProgressTimer
            // 
            this._autoProgressTimer.Interval = 500;
            this._autoProgressTimer.Tick += new System.EventHandler(this._autoProgressTimer_Tick);
            // 
            // SplashForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(472, 192);
            this.ControlBox = false;
            this.Controls.Add(this._pictureBox);
            this.Controls.Add(this._progressBar);
            this.Controls.Add(this._messageLabel);
            this.Cursor = System.Windows.Forms.Cursors.AppStarting;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SplashForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Loading...";
            this.TransparencyKey = System.Drawing.Color.White;
            this.ResumeLayout(false);

        }

        #endregion Windows Form Designer code

        /// <summary>
		/// Show a SplashForm of with the specified image path that was loaded.
		/// </summary>
		/// <param name="imagePath">The path to the image. The splash form will be sized to match this image</param>
		public static void ShowSplashForm(string imagePath)
		{
			// Image.FromFile throws if the path is missing or is not an image. The file stays
			// locked for as long as the image is alive.
			_image = Image.FromFile(imagePath);
			ShowSplashForm(_image);
		}

        /// <summary>
        /// This method shows a SplashForm with the specified image.
        /// </summary>
        /// <param name="formImage">The image which the form shold draw</param>
        public static void ShowSplashForm(System.Drawing.Image formImage)
        {
            // Only one splash form exists at a time. While one is showing, the image argument is
            // ignored.
            if (_splashForm != null)
            {
                return;
            }

            _image = formImage;
            ShowSplashForm();
        }

        /// <summary>
        /// This method shows a SplashForm with the specified image and icon
        /// </summary>
        /// <param name="formImage">The image for the form to draw</param>
        /// <param name="formIcon">The icon for the form to use</param>
        public static void ShowSplashForm(System.Drawing.Image formImage, System.Drawing.Icon formIcon)
        {
            // While a form is showing, both the image and the icon arguments are ignored.
            if (_splashForm != null)
            {
                return;
            }

            _image = formImage;
            _icon = formIcon;
            ShowSplashForm();
        }

        /// <summary>
        /// This method shows a new SplashForm
        /// </summary>
        public static void ShowSplashForm()
        {
            if (_splashForm != null)
            {
                return;
            }

            // The form gets its own thread and message loop, so it keeps painting and fading while
            // the calling thread is busy. _splashForm is assigned on that new thread, so it can
            // still be null straight after this call. Setters called in that window only store
            // their values.
            _thread = new Thread(new ThreadStart(SplashForm.ShowForm));
            // A background thread does not keep the process alive after the main threads end.
            _thread.IsBackground = true;
            // Windows Forms needs a single-threaded apartment on the thread that owns its UI.
            _thread.ApartmentState = System.Threading.ApartmentState.STA;
            _thread.Name = "SplashFormThread";
            _thread.Start();
        }

        /// <summary>
        /// This method closes an opened SplashForm. This method
        /// will do nothing if there is no opened Form.
        /// </summary>
        public static void CloseForm()
        {
            try
            {
                // ShowSplashForm creates the form on the splash thread, so just after it the form
                // may not exist yet, or not have the window that Invoke needs; wait while that
                // thread runs.
                while ((_thread != null) && _thread.IsAlive && ((_splashForm == null) || !_splashForm.IsHandleCreated))
                {
                    Thread.Sleep(10);
                }

                if ((_splashForm == null) || (_splashForm.IsDisposed))
                {
                    return;
                }

                // Closing has to happen on the splash thread that owns the form.
                if (_splashForm.InvokeRequired)
                {
                    _splashForm.Invoke(new MethodInvoker(CloseSplashForm));
                }
                else
                {
                    _splashForm.Close();
                }
                // On the splash thread itself the closed form ends Application.Run once this call
                // returns; joining there would wait for itself.
                if (_thread != Thread.CurrentThread)
                {
                    _thread.Join();
                }
                _thread = null;
                _splashForm = null;
            }
            catch (ThreadAbortException)
            {
                // thread could be in the middle of doing something
            }
        }

        /// <summary>
        /// Actually close the form
        /// </summary>
        private static void CloseSplashForm()
        {
            if ((_splashForm == null) || (_splashForm.IsDisposed))
            {
                return;
            }

            // This form is the main form of Application.Run in ShowForm. Closing it ends that
            // message loop, and the splash thread then returns.
            _splashForm.Close();
        }

        /// <summary>
		/// Sets the text shown in the messageLabel.
		/// </summary>
		/// <param name="messageLabelMessage">The message to show</param>
		public static void SetMessage(string messageLabelMessage)
		{
            // _message is stored first, even when no form exists, so ShowForm can replay it.
            try
            {
                _message = messageLabelMessage;

                if (SplashForm._splashForm == null)
                {
                    return;
                }

                // The call re-enters this method on the splash thread, where InvokeRequired is
                // false. Invoke is synchronous, so the caller waits until the label is updated.
                if (_splashForm.InvokeRequired)
                {
                    SetMessageCallback dlgSetMessage = new SetMessageCallback(SetMessage);
                    _splashForm.Invoke(dlgSetMessage, new object[] { messageLabelMessage });
                }
                else
                {
                    // The label shows the text with one leading space. _message keeps it without
                    // the space, so Message returns exactly what was passed.
                    _splashForm._messageLabel.Text = ((char)32).ToString() + _message;
                }
            }
            catch (ThreadAbortException)
            {
                // thread could be in the middle of doing something
            }
        }

        /// <summary>
        /// This method sets the Progress of progressBar to the progress passed in.
        /// </summary>
        /// <param name="progress">The progress value to use</param>
        public static void SetProgress(int progress)
        {
            try
            {
                // This returns before anything is stored. A progress value set while no form
                // exists is not kept for ShowForm to replay.
                if ((_splashForm == null) || (_splashForm.IsDisposed))
                {
                    return;
                }

                if (_splashForm.InvokeRequired)
                {
                    SetProgressCallback dlgSetProgress = new SetProgressCallback(SetProgress);
                    _splashForm.Invoke(dlgSetProgress, new object[] { progress });
                }
                else
                {
                    lock (_splashForm)
                    {
                        // Values above _max are clamped. For example, with _max at 100, a call
                        // with 150 shows as 100.
                        if (progress > _max)
                        {
                            _progress = _max;
                        }
                        else
                        {
                            _progress = progress;
                        }
                        _splashForm._progressBar.Value = _progress;
                        _splashForm.Invalidate();
                    }
                }
            }
            catch (ThreadAbortException)
            {
                // thread could be in the middle of doing something
            }
        }

        /// <summary>
        /// This method sets the Maximum of progressBar to the max passed in.
        /// </summary>
        /// <param name="max">The maximum value to use</param>
        public static void SetProgressMax(int max)
        {
            // _max is only stored while a form exists. Otherwise the value is not kept.
            if (_splashForm != null)
            {
                if (_splashForm.InvokeRequired)
                {
                    SetProgressMaxCallback dlgSetProgressMax = new SetProgressMaxCallback(SetProgressMax);
                    _splashForm.Invoke(dlgSetProgressMax, new object[] { max });
                }
                else
                {
                    // The bar's Maximum and _max are updated together, so clamping in SetProgress
                    // matches the bar.
                    _splashForm._progressBar.Maximum = max;
                    _max = max;
                }
            }
        }

        /// <summary>
        /// This method sets the cross-fade increment when the form is displayed.
        /// 0.04 is the default.
        /// </summary>
        /// <param name="increment">The desired increment value. Must be >= 0 and <= 1</param>
        public static void SetOpacityIncrement(double increment)
        {
            // The value is clamped to 0..1. A value of 0 leaves the form at opacity 0, because the
            // fade never advances.
            _opacityIncrement = increment;

            if (_opacityIncrement < 0)
            {
                _opacityIncrement = 0;
            }

            if (_opacityIncrement > 1)
            {
                _opacityIncrement = 1;
            }
        }

        /// <summary>
        /// This method sets the color used when creating the gradient for the messageLable
        /// and the progressBar
        /// </summary>
        /// <param name="transColor">The transparency color to use</param>
        public static void SetTransparancy(System.Drawing.Color transColor)
        {
            _transparancy = transColor;

            if (_splashForm == null)
            {
                return;
            }

            if (_splashForm.InvokeRequired)
            {
                SetTransparancyCallback dlgSetTransparancy = new SetTransparancyCallback(SetTransparancy);
                _splashForm.Invoke(dlgSetTransparancy, new object[] { transColor });
            }
            else
            {
                // Areas of the form drawn in this colour become see-through. The designer starts
                // the key as White, which is also the form's BackColor.
                _splashForm.TransparencyKey = _transparancy;
            }
        }

        /// <summary>
        /// This method sets the BackColor of all the SplashForm's controls
        /// </summary>
        /// <param name="controlsBackColor">The ControlsBackColor to use</param>
        public static void SetControlsBackColor(System.Drawing.Color controlsBackColor)
        {
            _controlsBackColor = controlsBackColor;

            if (_splashForm == null)
            {
                return;
            }

            if (_splashForm.InvokeRequired)
            {
                SetControlsBackColorCallback dlgSetControlsBackColor = new SetControlsBackColorCallback(SetControlsBackColor);
                _splashForm.Invoke(dlgSetControlsBackColor, new object[] { controlsBackColor });
            }
            else
            {
                // This applies only to the label and the picture box. The progress bar keeps its
                // designer appearance.
                _splashForm._messageLabel.Appearance.BackColor = _controlsBackColor;
                _splashForm._pictureBox.Appearance.BackColor = _controlsBackColor;
            }
        }

        /// <summary>
        /// This method sets the second BackColor of all the SplashForm's controls
        /// </summary>
        /// <param name="controlsBackColor2">The second color for the Gradient</param>
        public static void SetControlsBackColor2(System.Drawing.Color controlsBackColor2)
        {
            _controlsBackColor2 = controlsBackColor2;

            if (_splashForm == null)
            {
                return;
            }

            if (_splashForm.InvokeRequired)
            {
                SetControlsBackColor2Callback dlgSetControlsBackColor2 = new SetControlsBackColor2Callback(SetControlsBackColor2);
                _splashForm.Invoke(dlgSetControlsBackColor2, new object[] { controlsBackColor2 });
            }
            else
            {
                _splashForm._messageLabel.Appearance.BackColor2 = _controlsBackColor2;
                _splashForm._pictureBox.Appearance.BackColor2 = _controlsBackColor2;
            }
        }

        /// <summary>
        /// This method sets the ForeColor of the label or messageLabel
        /// </summary>
        /// <param name="labelForeColor">The color for the label, foreColor</param>
        public static void SetLabelForeColor(System.Drawing.Color labelForeColor)
        {
            _labelForeColor = labelForeColor;

            if (_splashForm == null)
            {
                return;
            }

            if (_splashForm.InvokeRequired)
            {
                SetLabelForeColorCallback dlgSetLable = new SetLabelForeColorCallback(SetLabelForeColor);
                _splashForm.Invoke(dlgSetLable, new object[] { labelForeColor });
            }
            else
            {
                _splashForm._messageLabel.Appearance.ForeColor = _labelForeColor;
            }
        }

        /// <summary>
        /// This method sets the text visibility of the percient in the progressBar.
        /// true will show the percent and false will not
        /// </summary>
        /// <param name="showText">true or false to show or not show text</param>
        public static void SetShowProgressPercent(bool showText)
        {
            _showPercent = showText;

            if (_splashForm != null)
            {
                if (_splashForm.InvokeRequired)
                {
                    SetShowProgressPercentCallback dlgSetShowProgressPercent = new SetShowProgressPercentCallback(SetShowProgressPercent);
                    _splashForm.Invoke(dlgSetShowProgressPercent, new object[] { showText });
                }
                else
                {
                    _splashForm._progressBar.TextVisible = _showPercent;
                }
            }
        }

        /// <summary>
        /// This method sets the visibility of the progress. true shows and false hides the progress bar
        /// </summary>
        /// <param name="showProg">true or false to show or not show progress bar</param>
        public static void SetShowProgress(bool showProg)
        {
            _showProgress = showProg;

            if (_splashForm != null)
            {
                if (_splashForm.InvokeRequired)
                {
                    SetShowProgressCallback dlgSetShowProgress = new SetShowProgressCallback(SetShowProgress);
                    _splashForm.Invoke(dlgSetShowProgress, new object[] { showProg });
                }
                else
                {
                    _splashForm._progressBar.Visible = _showProgress;
                }
            }
        }

        /// <summary>
        /// This only writes the static field. The auto-progress timer reads it on the splash
        /// thread, so no Invoke is needed.
        /// </summary>
        public static void SetAutoProgress( bool autoProg )
        {
            _autoProgress = autoProg;
        }

        /// <summary>
        /// Form is sized to the provided image.
        /// </summary>
        /// <param name="image">The image the form will be sized to</param>
        private void SizeToImage(System.Drawing.Image image)
		{
            // With no border, the outer size equals the client size. The height is the image plus
            // the 20-pixel label, plus the 20-pixel bar when shown. For example, a 400x150 image
            // gives 400x190, or 400x170 without the bar. _showProgress is read at this moment, so
            // it must be set before ShowForm runs.
            this.Size = new System.Drawing.Size( image.Size.Width, 
                image.Size.Height + _messageLabel.Size.Height + (_showProgress == true ? _progressBar.Size.Height : 0));
			_pictureBox.Image = image;
		}

		/// <summary>
		/// This method actually shows the new form.
		/// </summary>
        private static void ShowForm()
        {
            try
            {
                // The form is created on the splash thread, so the setter calls below apply
                // directly without Invoke.
                _splashForm = new SplashForm();

                _splashForm._progressBar.Visible = true;

                if (_image != null)
                {
                    _splashForm.SizeToImage(_image);
                }

                if (_icon != null)
                {
                    _splashForm.Icon = _icon;
                }

                SetMessage(_message);
                SetProgress(_progress);
                SetProgressMax(_max);
                SetTransparancy(_transparancy);
                SetControlsBackColor(_controlsBackColor);
                SetControlsBackColor2(_controlsBackColor2);
                SetLabelForeColor(_labelForeColor);
                SetShowProgressPercent(_showPercent);
                SetShowProgress(_showProgress);
				SetAutoProgress( _autoProgress );
                // This blocks until the form closes. The trace line then marks the end of the
                // splash thread.
                System.Windows.Forms.Application.Run(_splashForm);
                Trace.WriteLine("Exiting SplashFormThread...");
            }
            catch (ThreadAbortException)
            {
                // thread could be in the middle of doing something
            }
        }

        /// <summary>
        /// Starts the cross-fade timer for fading in
        /// </summary>
        private void StartFade()
        {
            _fadeTimer.Stop();
            // The form starts fully transparent and becomes visible only through the fade ticks.
            Opacity = 0;
            // Each tick adds _opacityIncrement. With 15 ms and 0.04, it takes 25 ticks, about 375
            // ms or more, to reach full opacity.
            _fadeTimer.Interval = _fadeTimerInterval;
            _fadeTimer.Start();
        }

        /// <summary>
        /// Logic to handle the timer tick during automatic cross-fade
        /// </summary>
        private void fadeTime_Tick(object sender, System.EventArgs e)
        {
            if (_splashForm == null)
            {
                return;
            }

            // The timer keeps ticking once the form is opaque. This check stops any further
            // change.
            if (Opacity < 1)
            {
                Opacity += _opacityIncrement;
            }
        }

        /// <summary>
        /// Resize the form when an image is set
        /// </summary>
        private void _pictureBox_ImageChanged(object sender, System.EventArgs e)
        {
            // Changing the image resizes the form so the image and the bars fit.
            SizeToImage((System.Drawing.Image)_pictureBox.Image);
        }

        private void _autoProgressTimer_Tick(object sender, System.EventArgs e)
        {
            if (_splashForm == null)
                return;

            if ( AutoProgress == false )
                return;

            // Progress stops at Max. At one step per 500 ms tick, going from 0 to 100 takes about
            // 50 seconds.
            if ( Progress < Max )
                Progress++;
        }
	}
}
