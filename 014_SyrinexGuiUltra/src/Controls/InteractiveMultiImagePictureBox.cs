/*
 * Shows one of four images (bitonal or grayscale, front or back) in an image view and lets the
 * user control it through a toolbar, keys and added custom buttons. Two flags pick which stored
 * image ShowSelectedImage puts into the view. The image setters only store an image, optionally
 * reset fit and rotation, and refresh which toolbar buttons are visible, so nothing new is
 * displayed until ShowSelectedImage, RotateFrontBack or SwitchGrayscaleBitonal runs. Toolbar
 * clicks reach toolManager_ToolClick, which maps each tool key to a zoom, rotate, pan or switch
 * method, or to a delegate registered by AddCustomMenuItem.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Syrinex.EvvaDex;
using Syrinex.Gui.Ultra.Properties;
using Infragistics.Win.UltraWinToolbars;
using AppearanceBase = Infragistics.Win.AppearanceBase;
using Resources = Syrinex.EvvaDex.Resourcing.ClientResourceManager;

namespace Syrinex.Gui.Ultra.Controls
{
    [ComVisible(false)]
    public partial class InteractiveMultiImagePictureBox : UserControl
    {
        #region Fields

        /// <summary>
        /// Created in InitializeComponent. Every zoom, pan, rotate and display call on this control
        /// is passed straight to this view.
        /// </summary>
        protected InteractiveImageView _imageView;

        /// <summary>
        /// When true, each image setter calls ResetView. The ResetViewOnNewImage property copies
        /// the value to the view's own ResetOnNewImage as well.
        /// </summary>
        private bool _resetViewOnNewImage = true;
        /// <summary>
        /// Fit that ResetView puts back on the view.
        /// </summary>
        private DisplayFit _defaultImageFit = DisplayFit.SizePreserveRatio;

        /// <summary>
        /// Together these pick the image: neither set gives bitonal front, both set gives grayscale
        /// back.
        /// </summary>
        private bool _showBackImage;
        private bool _showGrayscaleImage;

        /// <summary>
        /// The four candidate images; any of them may be null, and a null one shows the view's
        /// no-image appearance when selected.
        /// </summary>
        private Image _imageBitonalBack;
        private Image _imageBitonalFront;
        private Image _imageGrayscaleBack;
        private Image _imageGrayscaleFront;

        /// <summary>
        /// Raised by SwitchGrayscaleBitonal after the newly selected image has been shown.
        /// </summary>
        public event EventHandler GrayscaleBitonalSwitched;
        #endregion

        /// <summary>
        /// Maps a custom tool key to the delegate run when that tool is clicked. Dictionary.Add
        /// throws on a duplicate key, and AddCustomMenuItem catches that and returns null.
        /// </summary>
        private readonly Dictionary<string, Delegate> customMenuItems = new Dictionary<string, Delegate>();

        /// <summary>
        /// End colour of the toolbar gradient (BackColor2); the designer sets that gradient to
        /// vertical.
        /// </summary>
        public System.Drawing.Color ToolbarColor
        {
            get
            {
                return toolManager.Appearance.BackColor2;
            }
            set
            {
                toolManager.Appearance.BackColor2 = value;
            }
        }

        /// <summary>
        /// Start colour of the same toolbar gradient (BackColor).
        /// </summary>
        public System.Drawing.Color ToolbarHighlightColor
        {
            get
            {
                return toolManager.Appearance.BackColor;
            }
            set
            {
                toolManager.Appearance.BackColor = value;
            }
        }

        public Color ToolbarTextColor
        {
            get
            {
                return
                toolManager.Appearance.ForeColor;
            }
            set
            {
                toolManager.Appearance.ForeColor = value;
            }
        }

        /// <summary>
        /// Passes through to the toolbar manager, whose designer default is Office2003.
        /// </summary>
        public ToolbarStyle ToolbarStyle
        {
            get
            {
                return
                toolManager.Style;
            }
            set
            {
                toolManager.Style = value;
            }
        }

        /// <summary>
        /// Each of the four image setters stores the image, resets fit and rotation if
        /// ResetViewOnNewImage is on, then updates button visibility; none of them changes the
        /// image the view is showing.
        /// </summary>
        public Image ImageBitonalFront
        {
            get { return _imageBitonalFront; }
            set
            {
                _imageBitonalFront = value;
                if (_resetViewOnNewImage)
                {
                    ResetView();
                }
                UpdateToolbar();
            }
        }
        public Image ImageBitonalBack
        {
            get { return _imageBitonalBack; }
            set
            {
                _imageBitonalBack = value;
                if (_resetViewOnNewImage)
                {
                    ResetView();
                }
                UpdateToolbar();
            }
        }
        public Image ImageGrayscaleFront
        {
            get { return _imageGrayscaleFront; }
            set
            {
                _imageGrayscaleFront = value;
                if (_resetViewOnNewImage)
                {
                    ResetView();
                }
                UpdateToolbar();
            }
        }
        public Image ImageGrayscaleBack
        {
            get { return _imageGrayscaleBack; }
            set
            {
                _imageGrayscaleBack = value;
                if (_resetViewOnNewImage)
                {
                    ResetView();
                }
                UpdateToolbar();
            }
        }
        public string NoImageText
        {
            get
            {
                return _imageView.NoImageText;
            }
            set
            {
                _imageView.NoImageText = value;
            }
        }
        /// <summary>
        /// Read-only view of the same flag that ShowBackImage reads and writes.
        /// </summary>
        public bool SwitchedFrontBackImage
        {
            get
            {
                return _showBackImage;
            }
        }
        /// <summary>
        /// Returns no rotation when the view holds no image, rather than the view's own value.
        /// </summary>
        public RotateFlipType RotateFlipType
        {
            get
            {
                if (_imageView.Image != null)
                {
                    return _imageView.RotateFlipType;
                }
                return RotateFlipType.RotateNoneFlipNone;
            }
        }
        public AppearanceBase Appearance
        {
            get
            {
                return _imageView.Appearance;
            }
            set
            {
                _imageView.Appearance = value;
            }
        }
        public AppearanceBase NoImageAppearance
        {
            get
            {
                return _imageView.NoImageAppearance;
            }
            set
            {
                _imageView.NoImageAppearance = value;
            }
        }
        /// <summary>
        /// "pictureToolbar" is the key given to the single toolbar in the designer; every toolbar
        /// property here looks it up by that key.
        /// </summary>
        public bool ToolbarVisible
        {
            get
            {
                return toolManager.Toolbars["pictureToolbar"].Visible;
            }
            set
            {
                toolManager.Toolbars["pictureToolbar"].Visible = value;
            }
        }
        public bool ToolbarEnable
        {
            get
            {
                return toolManager.Enabled;
            }
            set
            {
                toolManager.Enabled = value;
            }
        }
        /// <summary>
        /// "LabelTool1" is the label tool on that toolbar. Its shared properties start hidden with
        /// a placeholder caption, so setting a caption shows nothing until ToolbarCaptionVisible is
        /// set true.
        /// </summary>
        public string ToolbarCaption
        {
            get
            {
                var labeltool = toolManager.Toolbars["pictureToolbar"].Tools["LabelTool1"];
                return labeltool.SharedProps.Caption;
            }
            set
            {
                var labeltool = toolManager.Toolbars["pictureToolbar"].Tools["LabelTool1"];
                labeltool.SharedProps.Caption = value;
            }
        }
        public bool ToolbarCaptionVisible
        {
            get
            {
                var labeltool = toolManager.Toolbars["pictureToolbar"].Tools["LabelTool1"];
                return labeltool.SharedProps.Visible;
            }
            set
            {
                var labeltool = toolManager.Toolbars["pictureToolbar"].Tools["LabelTool1"];
                labeltool.SharedProps.Visible = value;
            }
        }
        /// <summary>
        /// Writes both this control's flag and the view's flag, so the two always stay equal when
        /// changed through this property.
        /// </summary>
        public bool ResetViewOnNewImage
        {
            get
            {
                return _resetViewOnNewImage;
            }
            set
            {
                _resetViewOnNewImage = value;
                _imageView.ResetOnNewImage = value;
            }
        }
        /// <summary>
        /// The new fit is applied only at the next ResetView, not right away.
        /// </summary>
        public DisplayFit DefaultImageFit
        {
            get
            {
                return _defaultImageFit;
            }
            set
            {
                _defaultImageFit = value;
            }
        }
        public ContentAlignment ImageAlignment
        {
            get { return _imageView.ImageAlign; }
            set { _imageView.ImageAlign = value; }
        }

        /// <summary>
        /// Pairs with ResumeImageRendering; use it to batch several changes before the view draws
        /// again.
        /// </summary>
        public void SuspendImageRendering()
        {
            _imageView.SuspendImageRendering();
        }
        public void ResumeImageRendering()
        {
            _imageView.ResumeImageRendering();
        }
        public void ZoomIn()
        {
            _imageView.ZoomIn();
        }
        public void ZoomOut()
        {
            _imageView.ZoomOut();
        }
        /// <summary>
        /// Restores the default fit and clears rotation. It is reached from OnLoad, the ResetView
        /// tool (shortcut F5) and the image setters.
        /// </summary>
        public void ResetView()
        {
            _imageView.ImageFit = _defaultImageFit;
            _imageView.RotateReset();
        }
        public void RotateClockwise()
        {
            _imageView.RotateClockwise();
        }
        public void RotateCounterClockwise()
        {
            _imageView.RotateCounterClockwise();
        }
        public void PanLeft()
        {
            _imageView.PanLeft();
        }
        public void PanRight()
        {
            _imageView.PanRight();
        }
        public void PanUp()
        {
            _imageView.PanUp();
        }
        public void PanDown()
        {
            _imageView.PanDown();
        }
        /// <summary>
        /// Does nothing unless a bitonal back image exists, even in grayscale mode. Otherwise it
        /// flips the front/back flag and shows the result on the UI thread, marshalling with Invoke
        /// when called from another thread.
        /// </summary>
        public void RotateFrontBack()
        {
            if (_imageBitonalBack == null)
            {
                return;
            }
            _showBackImage = !_showBackImage;

            if (InvokeRequired)
            {
                Invoke(new ThreadStart(ShowSelectedImage));
            }
            else
            {
                ShowSelectedImage();
            }
        }

        /// <summary>
        /// Toggles the mode with no check that the other images exist, so the view can end up
        /// showing null. It runs on the caller's thread and raises GrayscaleBitonalSwitched last.
        /// </summary>
        public void SwitchGrayscaleBitonal()
        {
            _showGrayscaleImage = !_showGrayscaleImage;
            ShowSelectedImage();
            OnGrayscaleBitonalSwitched();
        }
        /// <summary>
        /// Picks exactly one of four images from the two flags. For example, grayscale on and back
        /// off gives _imageGrayscaleFront.
        /// </summary>
        public void ShowSelectedImage()
        {
            if (!_showGrayscaleImage && !_showBackImage)
            {
                _imageView.Image = _imageBitonalFront;
            }
            else if (_showGrayscaleImage && _showBackImage)
            {
                _imageView.Image = _imageGrayscaleBack;
            }
            else if (_showGrayscaleImage && !_showBackImage)
            {
                _imageView.Image = _imageGrayscaleFront;
            }
            else if (!_showGrayscaleImage && _showBackImage)
            {
                _imageView.Image = _imageBitonalBack;
            }
        }
        /// <summary>
        /// Both flag setters only store the value; there is no redraw and no toolbar update, so
        /// call ShowSelectedImage afterwards.
        /// </summary>
        public bool ShowBackImage
        {
            get { return _showBackImage; }
            set { _showBackImage = value; }
        }
        public bool ShowGrayscaleImage
        {
            get { return _showGrayscaleImage; }
            set { _showGrayscaleImage = value; }
        }
        /// <summary>
        /// Lets a host form forward keys it receives. Up and Down zoom only with Ctrl held; without
        /// Ctrl they do nothing here, unlike OnKeyDown, where plain arrows pan.
        /// </summary>
        public void ParentKeyDown(KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Add:
                    ZoomIn();
                    break;
                case Keys.Subtract:
                    ZoomOut();
                    break;
                case Keys.R:
                    RotateClockwise();
                    break;
                case Keys.L:
                    RotateCounterClockwise();
                    break;
                case Keys.Up:
                    if (e.Control)
                    {
                        ZoomIn();
                    }
                    break;
                case Keys.Down:
                    if (e.Control)
                    {
                        ZoomOut();
                    }
                    break;
            }
        }

        /// <summary>
        /// Uses the caption as the tool key, so two custom items with the same caption clash.
        /// </summary>
        public void AddCustomMenuItem(string caption, Icon icon, string toolTipText, Delegate methodToInvoke)
        {
            AddCustomMenuItem(caption, caption, icon, toolTipText, methodToInvoke);
        }

        /// <summary>
        /// Registers the delegate first, so a duplicate key throws before any tool is created. It
        /// then adds the tool to the manager and an instance to the toolbar by key. Any failure,
        /// such as a null icon, is traced and returns null.
        /// </summary>
        public ButtonTool AddCustomMenuItem(string key, string caption, Icon icon, string toolTipText, Delegate methodToInvoke)
        {
            try
            {
                customMenuItems.Add(key, methodToInvoke);
                var bnt = new ButtonTool(key);
                bnt.SharedProps.Caption = caption;
                bnt.SharedProps.ToolTipText = toolTipText;
                bnt.SharedProps.Category = "PictureTools";
                bnt.SharedProps.AppearancesSmall.Appearance.Image = icon.ToBitmap();
                toolManager.Tools.Add(bnt);
                toolManager.Toolbars["pictureToolbar"].Tools.AddTool(key);
                return bnt;
            }
            catch (Exception x)
            {
                Trace.WriteLine(x.Message);
                return null;
            }
        }

        /// <summary>
        /// Looks a tool up by key, which is the caption only for the two-argument overload. It
        /// throws when the key is absent, unlike the getters, which return false. Built-in tool
        /// keys work here too.
        /// </summary>
        public void SetCustomMenuItemVisible(string caption, bool visible)
        {
            toolManager.Tools[caption].SharedProps.Visible = visible;
        }

        public bool GetCustomMenuItemVisible(string caption)
        {
            try
            {
                return toolManager.Tools[caption].SharedProps.Visible;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Same key lookup as SetCustomMenuItemVisible, and it also throws when the key is absent.
        /// </summary>
        public void SetCustomMenuItemEnabled(string caption, bool enabled)
        {
            toolManager.Tools[caption].SharedProps.Enabled = enabled;
        }


        public bool GetCustomMenuItemEnabled(string caption)
        {
            try
            {
                return toolManager.Tools[caption].SharedProps.Enabled;
            }
            catch
            {
                return false;
            }
        }

        protected void OnGrayscaleBitonalSwitched()
        {
            GrayscaleBitonalSwitched?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Arrow keys pan and are marked handled. Every key, handled or not, still goes on to the
        /// base handler.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Left:
                    PanLeft();
                    e.Handled = true;
                    break;
                case Keys.Right:
                    PanRight();
                    e.Handled = true;
                    break;
                case Keys.Up:
                    PanUp();
                    e.Handled = true;
                    break;
                case Keys.Down:
                    PanDown();
                    e.Handled = true;
                    break;
            }
            base.OnKeyDown(e);
        }
        /// <summary>
        /// Arrow keys normally move focus between controls; returning true sends them to OnKeyDown
        /// so they can pan.
        /// </summary>
        protected override bool IsInputKey(Keys keyData)
        {
            if (keyData == Keys.Left ||
                keyData == Keys.Right ||
                keyData == Keys.Up ||
                keyData == Keys.Down)
            {
                return true;
            }
            return base.IsInputKey(keyData);
        }

        /// <summary>
        /// The case labels match the tool keys created in the designer. Any other key is looked up
        /// among the custom items, and its delegate is run through Control.Invoke with no
        /// arguments, so it must take no parameters.
        /// </summary>
        private void toolManager_ToolClick(object sender, ToolClickEventArgs e)
        {

            switch (e.Tool.Key)
            {
                case ("ZoomIn"):
                    ZoomIn();
                    break;
                case ("ZoomOut"):
                    ZoomOut();
                    break;
                case ("ResetView"):
                    ResetView();
                    break;
                case ("RotateClockwise"):
                    RotateClockwise();
                    break;
                case ("RotateCounterClockwise"):
                    RotateCounterClockwise();
                    break;
                case ("Left"):
                    PanLeft();
                    break;
                case ("Right"):
                    PanRight();
                    break;
                case ("Up"):
                    PanUp();
                    break;
                case ("Down"):
                    PanDown();
                    break;
                case ("TurnImage"):
                    RotateFrontBack();
                    break;
                case ("GrayscaleBitonal"):
                    SwitchGrayscaleBitonal();
                    break;
                default:
                    if (customMenuItems.ContainsKey(e.Tool.Key))
                    {
                        var methodToInvoke = customMenuItems[e.Tool.Key];
                        if (methodToInvoke != null)
                        {
                            Invoke(methodToInvoke);
                        }
                    }
                    break;
            }
        }
        /// <summary>
        /// Applies the default fit once the control is loaded, after the base class has raised
        /// Load.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            ResetView();
        }
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
        }
        /// <summary>
        /// Sends a KeyDown from the image view through this control's OnKeyDown, so arrow keys pan
        /// the same way.
        /// </summary>
        private void _imageView_KeyDown(object sender, KeyEventArgs e)
        {
            OnKeyDown(e);
        }

        /// <summary>
        /// Scales to fit inside desiredSize, keeping the aspect ratio: the side with the larger
        /// original-to-desired ratio is pinned. For example, desired 200x100 and original 400x400
        /// give ratios 4 (height) and 2 (width), so the height becomes 100 and the width
        /// 400*(100/400)=100.
        /// </summary>
        public static SizeF PreserveRatioScale(SizeF desiredSize, SizeF originalSize)
        {
            var size = new SizeF(0, 0);

            if ((originalSize.Height / desiredSize.Height) > (originalSize.Width / desiredSize.Width))
            {
                size.Height = desiredSize.Height;
                size.Width = (originalSize.Width * (size.Height / originalSize.Height));
            }
            else
            {
                size.Width = desiredSize.Width;
                size.Height = (originalSize.Height * (size.Width / originalSize.Width));
            }

            return size;
        }

        /// <summary>
        /// Converts to floats, scales, then truncates toward zero. For example, desired 100x100 and
        /// original 300x200 give width 100 and height 66.67, which truncates to 66.
        /// </summary>
        public static Size PreserveRatioScale(Size desiredSize, Size originalSize)
        {

            var dZ = new SizeF(desiredSize.Width, desiredSize.Height);
            var oZ = new SizeF(originalSize.Width, originalSize.Height);


            var calSize = PreserveRatioScale(dZ, oZ);
            var returnSize = new Size((int)calSize.Width, (int)calSize.Height);
            return returnSize;
        }

        /// <summary>
        /// Returns a new bitmap scaled by percent, which the caller must dispose; for example, 50
        /// on 640x480 gives 320x240. A null image gives null.
        /// </summary>
        static Image Zoom(Image image, int percent)
        {
            if (image == null)
            {
                return null;
            }
            SizeF imageSize = new SizeF((float)(image.Width) * percent / 100f, (float)(image.Height) * percent / 100f);
            var size = new Size((int)imageSize.Width, (int)imageSize.Height);
            var result = new Bitmap(size.Width, size.Height);
            using (Graphics g = Graphics.FromImage(result))
            {
                g.DrawImage(image, 0, 0, size.Width, size.Height);
            }

            return result;
        }

        /// <summary>
        /// The grayscale/bitonal button is offered only when both front images exist; derived
        /// classes may change this rule.
        /// </summary>
        protected virtual bool IsImageFormatButtonVisible()
        {
            return _imageGrayscaleFront != null && _imageBitonalFront != null;
        }

        /// <summary>
        /// Re-enters itself on the UI thread when called from another thread, because it touches
        /// toolbar tools.
        /// </summary>
        private void UpdateToolbar()
        {
            if (InvokeRequired)
            {
                Invoke(new ThreadStart(UpdateToolbar));
                return;
            }

            toolManager.Tools["GrayscaleBitonal"].SharedProps.Visible = IsImageFormatButtonVisible();
            // The front/back button is shown only when the mode currently selected has a back
            // image.
            if (_showGrayscaleImage)
            {
                toolManager.Tools["TurnImage"].SharedProps.Visible = _imageGrayscaleBack != null;
            }
            else
            {
                toolManager.Tools["TurnImage"].SharedProps.Visible = _imageBitonalBack != null;
            }
        }
    }
}
