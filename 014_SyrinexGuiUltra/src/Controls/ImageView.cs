using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using Syrinex.Gui.Ultra.Helpers;
using System.Windows.Forms;

namespace Syrinex.Gui.Ultra.Controls
{
	/// <summary>
	///    ImageView - Control
	///    This control allows you to set properties to view an image
	/// </summary>
    public class ImageView : System.Windows.Forms.UserControl
    {
        #region Private Variables

        private System.ComponentModel.Container components = null;

        protected LayoutFlags       _layoutFlags = LayoutFlags.None;
        private ImageViewBorderStyle _imgBorderStyle = ImageViewBorderStyle.Flat;
        private ImageViewBorderStyle _dockBorderStyle = ImageViewBorderStyle.Flat;
        private Syrinex.EvvaDex.DisplayFit _imageFit = Syrinex.EvvaDex.DisplayFit.Normal;
        protected System.Drawing.Image _image = null;
        protected System.Drawing.Image _scaledImage = null;

	    private UltraGradientHelper _gradientHelper = new UltraGradientHelper();

	    protected Rectangle         _imageRect = new Rectangle(0, 0, 0, 0);
	    protected Rectangle         _usableRect = new Rectangle(0, 0, 0, 0);
        private int                 _imgBorderWidth = 1;
        private Color               _imgBorderColor = Color.Black;
        private int                 _dockBorderWidth = 4;
        private Color               _dockBorderColor = System.Drawing.SystemColors.Control;
	    private ContentAlignment    _imageAlign = ContentAlignment.TopRight;
	    private float               _zoomPct = 1f;
        private bool                _autoInvalidate = true;

	    private bool                _scaleToGray = true;
        private string              _noImageMsg = Syrinex.Gui.Ultra.Properties.Resources.LabelNoImageAvailable;
        private Color               _noImageColor = System.Drawing.SystemColors.ControlDark;

        protected float             _imgFitRatio = 1f;

        private int                 _previousX;
        private int                 _previousY;
        private int                 _currentX;
        private int                 _currentY;
        private bool                _isRubberBanding;
        private bool                _isRotated;
        // Holder Rectangle

        private Rectangle _holderRectangle = new Rectangle(10, 10, 100, 100);
        #endregion

        #region Other Objects

        /// <summary>
        ///    Options that can be combined to dictate which properties of the 
        ///    image layout need updating
        /// </summary>
        [Flags]
        protected enum LayoutFlags
        {
            None,
            LayoutSize = 1,
            LayoutPosition = 2,
            All = 3
        }
        #endregion

        #region Constructor
        /// <summary>
        ///    Default constructor
        /// </summary>
        public ImageView() : base()
        {
            InitializeComponent();
            // Double buffering together with painting everything in WM_PAINT avoids flicker from
            // the gradient background and the overlays.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
                     ControlStyles.DoubleBuffer, true);
            UpdateStyles();
        }
        #endregion

        #region Overridden functions

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Dispose and Initialization Methods

        private void InitializeComponent()
        {
            // ImageView
            //
            this.Name = "ImageCtl";
            this.Size = new System.Drawing.Size(416, 200);

        }

        #endregion

        #region Accessors

		/// <summary>
		/// Gets or sets the style of image border.
		/// </summary>
        [Description("The style of the image border")]
        [Category("Appearance")]
        [DefaultValue(ImageViewBorderStyle.Flat)]
        public virtual ImageViewBorderStyle ImageBorderStyle
        {
            get
            {
                return _imgBorderStyle;
            }

            set
            {
                _imgBorderStyle = value;
                SetLayout(LayoutFlags.None);
            }
        }

		/// <summary>
		/// Gets or sets the width of the image border.
		/// </summary>
        [Description("The width of the image border")]
        [Category("Appearance")]
        [DefaultValue(1)]
        public virtual int ImageBorderWidth
        {
            get
            {
                return _imgBorderWidth;
            }

            set
            {
                if (_imgBorderWidth != value)
                {
                    _imgBorderWidth = value;
                    SetLayout(LayoutFlags.All);
                }
            }
        }
        
		/// <summary>
		/// Gets or sets the color of the image border.
		/// </summary>
        [Description("The color of the image border")]
        [Category("Appearance")]
        [DefaultValue(typeof(Color), "Black")]
        public virtual Color ImageBorderColor
        {
            get
            {
                return _imgBorderColor;
            }

            set
            {
                _imgBorderColor = value;
                SetLayout(LayoutFlags.None);
            }
        }

		/// <summary>
		/// Gets or sets the style of the control docking border.
		/// </summary>
        [Description("The style of the control docking border")]
        [Category("Appearance")]
        [DefaultValue(ImageViewBorderStyle.Flat)]
        public virtual ImageViewBorderStyle DockBorderStyle
        {
            get
            {
                return _dockBorderStyle;
            }

            set
            {
                _dockBorderStyle = value;
                SetLayout(LayoutFlags.None);
            }
        }

		/// <summary>
		/// Gets or sets the width of the control docking border.
		/// </summary>
        [Description("The width of the control docking border")]
        [Category("Appearance")]
        [DefaultValue(4)]
        public virtual int DockBorderWidth
        {
            get
            {
                return _dockBorderWidth;
            }

            set
            {
                if (_dockBorderWidth != value)
                {
                    _dockBorderWidth = value;
                    SetLayout(LayoutFlags.All);
                }
            }
        }

		/// <summary>
		/// Gets or sets the color of the control docking border.
		/// </summary>
        [Description("The color of the control docking border")]
        [Category("Appearance")]
        [DefaultValue(typeof(Color), "Control")]
        public virtual Color DockBorderColor
        {
            get
            {
                return _dockBorderColor;
            }

            set
            {
                _dockBorderColor = value;
                SetLayout(LayoutFlags.None);
            }
        }

		/// <summary>
		/// Gets or sets the method of fitting the image inside of the control.
		/// </summary>
        [Description("The method of fitting the image inside of the control")]
        [Category("Layout")]
        [DefaultValue(Syrinex.EvvaDex.DisplayFit.Normal)]
        public virtual Syrinex.EvvaDex.DisplayFit ImageFit
        {
            get
            {
                return _imageFit;
            }

            set
            {
                if (_imageFit != value)
                {
                    _imageFit = value;
                    // Changing the fit mode resets the user zoom to 100 percent.
                    _zoomPct = 1;
                    SetLayout(LayoutFlags.All);
                }
            }
        }

		/// <summary>
		/// Gets or sets the method of aligning the image inside of the control.
		/// </summary>
        [Description("The method of aligning the image inside of the control")]
        [Category("Layout")]
        [DefaultValue(ContentAlignment.TopRight)]
        public virtual ContentAlignment ImageAlign
        {
            get
            {
                return _imageAlign;
            }

            set
            {
                if (_imageAlign != value)
                {
                    _imageAlign = value;
                    SetLayout(LayoutFlags.LayoutPosition);
                }
            }
        }

		/// <summary>
		/// Gets or sets the zoom value of the image when in 'Normal' fit mode.
		/// </summary>
        [Description("The zoom value of the image when in 'Normal' fit mode")]
        [Category("Layout")]
        [DefaultValue(typeof(uint), "100")]
        public virtual uint ZoomPercent
        {
            get
            {
				// The stored zoom is a fraction. The getter truncates, so 1.5 becomes 150.
				return (uint)(_zoomPct * 100);
            }

            set
            {
				if (_zoomPct != (float)value / 100f)
				{
					_zoomPct = (float)value / 100f;
					
					// In NoScale the zoom has no effect, so no relayout is requested, although the
					// new value is still stored.
					if (_imageFit != Syrinex.EvvaDex.DisplayFit.NoScale)
						SetLayout(LayoutFlags.All);
				}
            }
        }

		/// <summary>
		/// Gets or sets a value indicating whether [auto invalidate].
		/// </summary>
        [Description("Toggles whether the control is automatically invalidated when a property is changed")]
        [Category("Layout")]
        [DefaultValue(true)]
        public virtual bool AutoInvalidate
        {
            get
            {
                return _autoInvalidate;
            }

            set
            {
                if (_autoInvalidate != value)
                {
                    _autoInvalidate = value;
                    // Re-enabling repaints only if changes were recorded while invalidation was
                    // off.
                    if (_autoInvalidate && _layoutFlags != LayoutFlags.None)
                    {
                        this.Invalidate();
                    }
                }
            }
        }

		/// <summary>
		/// Gets or sets a value indicating whether [scale to gray].
		/// </summary>
        [Description("Toggles whether the image should be scaled to gray")]
        [Category("Layout")]
        [DefaultValue(true)]
        public virtual bool ScaleToGray
        {
            get
            {
                return _scaleToGray;
            }

            set
            {
                if (_scaleToGray != value)
                {
                    _scaleToGray = value;

                    // Turning this on needs a size pass to build the scaled copy. Turning it off
                    // only needs a repaint, because DrawImage then uses the source image.
                    if (_scaleToGray) SetLayout(LayoutFlags.LayoutSize);
                    else SetLayout(LayoutFlags.None);
                }
            }
        }

		/// <summary>
		/// Gets or sets the no image text message.
		/// </summary>
        [Description("The text message displayed when no image is assigned")]
        [Category("Misc")]
        [DefaultValue("no image available")]
        public virtual string NoImageText
        {
            get
            {
                return _noImageMsg;
            }

            set
            {
                _noImageMsg = value;
                SetLayout(LayoutFlags.None);
            }
        }

		/// <summary>
        /// Gets or sets the color of the no image text message.
		/// </summary>
        [Description("The color of the no image text message")]
        [Category("Misc")]
        [DefaultValue(typeof(Color), "ControlDark")]
        public virtual Color NoImageTextColor
        {
            get
            {
                return _noImageColor;
            }

            set
            {
				if (_noImageColor != value)
				{
					_noImageColor = value;
                    SetLayout(LayoutFlags.None);
                }
            }
        }

		/// <summary>
		/// Gets or sets the image to display in the control.
		/// </summary>
        [Description("The image to display in the control")]
        [Category("Misc")]
        [DefaultValue(typeof(System.Drawing.Image), "")]
        public virtual System.Drawing.Image Image
        {
            get
            {
                return _image;
            }

            set
            {
                if (_image != value)
                {
                    _image = value;
                    if (_image == null)
                    {
                        // The scaled copy is dropped with the image, so a stale copy is never
                        // kept.
                        _scaledImage = null;
                    }
                    SetLayout(LayoutFlags.All);
                }
            }
        }

		/// <summary>
		/// Gets or sets the scaled image.
		/// </summary>
		/// <value>The scaled image.</value>
        protected virtual System.Drawing.Image ScaledImage
        {
            get
            {
                return _scaledImage;
            }
            set
            {
                _scaledImage = value;
            }
        }

		/// <summary>
		/// Gets the scaled size of the image.
		/// </summary>
		public Size ScaledImageSize
		{
			get 
			{ 
				return (ScaledImage != null) ? ScaledImage.Size : new Size(0, 0); 
			}
		}
        /// <summary>
        /// Gets display size of the image.
        /// </summary>
        protected virtual Size ImageSize
        {
            get
            {
                return (Image != null) ? Image.Size : new Size(0, 0);
            }
        }




		/// <summary>
		/// Gets or sets the image fit ratio.
		/// </summary>
		/// <value>The image fit ratio.</value>
		protected virtual float ImageFitRatio
		{
			get	
			{ 
				return _imgFitRatio; 
			}
			set	
			{ 
				_imgFitRatio = value; 
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Sets the layout.
		/// </summary>
		/// <param name="layoutFlags">The layout flags.</param>
		protected virtual void SetLayout(LayoutFlags layoutFlags)
		{
			// The flags are OR-ed in, so several property changes made before one paint are merged
			// and handled together. LayoutFlags.None adds nothing and only causes a repaint, which
			// is enough for colour and style changes.
			_layoutFlags |= layoutFlags;

			if (_autoInvalidate)
			{
				this.Invalidate();
			}
		}

		/// <summary>
		/// Layouts the control.
		/// </summary>
		protected virtual void LayoutControl()
		{
			// If the size was changed, recalculate the size of the displayable area
            // and the amount that the image should be scaled by

			if ((_layoutFlags & LayoutFlags.LayoutSize) != 0)
			{
				// The bit is known to be set at this point, so the XOR clears it. Clearing it
				// stops the same recalculation from running again on the next paint.
				_layoutFlags ^= LayoutFlags.LayoutSize;

                // CalculateRect must run before CalculateFit, because the fit ratios are derived
                // from _usableRect.
                CalculateRect();
                CalculateFit();
			}

			// If the position was changed, recalculate the offset of the image

			if ((_layoutFlags & LayoutFlags.LayoutPosition) != 0)
			{
				// The offset is computed from _imageRect's size, so it has to run after any size
				// recalculation above.
				_layoutFlags ^= LayoutFlags.LayoutPosition;

				CalculateOffset();
			}
		}

		/// <summary>
		/// Gets or sets the holder rectangle.
		/// </summary>
		/// <value>The holder rectangle.</value>
		public Rectangle HolderRectangle
		{
			get	{return _holderRectangle;}
			set 	{ _holderRectangle = value;
					// Changing the holder repaints, but it records no layout flags, so the usable
					// area is recomputed only on the next layout pass.
					this.Invalidate();
					}
		}


		/// <summary>
		/// Calculates the rectangle available for displaying the image
		/// </summary>
		protected virtual void CalculateRect()
		{
			Rectangle rect = HolderRectangle;

			// The usable area is inset on every side by both border widths. For example, a holder
			// at (10,10) sized 100x100 with borders of 1 and 4 gives a usable area at (15,15)
			// sized 90x90. If the borders add up to more than half the holder size, the width or
			// height goes negative.
			_usableRect.X = rect.X + (ImageBorderWidth + DockBorderWidth);
			_usableRect.Y = rect.Y + (ImageBorderWidth + DockBorderWidth);
			_usableRect.Width = rect.Width - (ImageBorderWidth * 2 + DockBorderWidth * 2);
			_usableRect.Height = rect.Height - (ImageBorderWidth * 2 + DockBorderWidth * 2);
		}

		/// <summary>
		/// Calculates how the image should be resized based on the fit
		/// </summary>
		protected virtual void CalculateFit()
		{
			Rectangle usableRect = _usableRect;
			Size imageSize = ImageSize;
			float zoomValue = 0f;

			if (Image != null)
			{
				switch (_imageFit)
				{
					case Syrinex.EvvaDex.DisplayFit.Normal:
						zoomValue = 1f;
						break;
					// Using the smaller ratio keeps the whole image visible. For example, a usable
					// area of 90x90 and an image of 180x60 give ratios of 0.5 and 1.5, so 0.5 is
					// used and the image becomes 90x30.
					case Syrinex.EvvaDex.DisplayFit.Both:
						// Scale to the smallest relative dimention
						float widthRatio = (float)usableRect.Width / (float)imageSize.Width;
						float heightRatio = (float)usableRect.Height / (float)imageSize.Height;
						zoomValue = System.Math.Min(widthRatio, heightRatio);
						break;
					case Syrinex.EvvaDex.DisplayFit.Horizontal:
						// Scale to the width ratio
						zoomValue = (float)usableRect.Width / (float)imageSize.Width;
						break;
					case Syrinex.EvvaDex.DisplayFit.Vertical:
						// Scale to the height ratio
						zoomValue = (float)usableRect.Height / (float)imageSize.Height;
						break;
					// A zoom value of 0 is used as a marker. It makes the image rectangle fill the
					// usable area, so NoScale stretches to the area instead of keeping the image's
					// own size. The same branch is taken when there is no image.
					case Syrinex.EvvaDex.DisplayFit.NoScale:
						zoomValue = 0f;
						break;
				}
			}

			if (zoomValue != 0f)
			{
				// The user zoom only multiplies a fit ratio that is not zero. For example, Both
				// with a ratio of 0.5 and ZoomPercent 200 gives a zoom of 1.0.
				zoomValue = zoomValue * _zoomPct;

				_imageRect.Width = (int)((float)imageSize.Width * zoomValue);
				_imageRect.Height = (int)((float)imageSize.Height * zoomValue);
			}
			else
			{
				_imageRect.Width = usableRect.Width;
				_imageRect.Height = usableRect.Height;
			}

			// Negative sizes can come from a usable area that is too small. They are clamped here
			// so the bitmap and the drawing calls get non-negative sizes.
			if (_imageRect.Width < 0)
			{
				_imageRect.Width = 0;
			}
			if (_imageRect.Height < 0)
			{
				_imageRect.Height = 0;
			}

			// When the fit is NoScale, or there is no image, the ratio stored here is 0.
			ImageFitRatio = zoomValue;

			// Scaling must follow the size calculation, because the copy is created at
			// _imageRect's width and height.
			ScaleImage();
		}

		/// <summary>
		/// Scales the image if necessary
		/// </summary>
		protected virtual void ScaleImage()
		{
			// Handle image scaling

			if ((_scaleToGray) && (Image != null))
			{
				// Scale to gray requested - do it
				if (_scaledImage != null && _scaledImage != Image)
				{
					_scaledImage.Dispose();
				}
				_scaledImage = new Bitmap(Image, new Size(_imageRect.Width, _imageRect.Height));
                // The control grows to at least the holder size, or larger to fit the scaled
                // image. This lets the host panel scroll over an image that is bigger than the
                // view.
                this.Size = new Size(Math.Max(_holderRectangle.Width, _scaledImage.Size.Width), Math.Max(_holderRectangle.Height, _scaledImage.Height));
			}
			else
			{
				if (_scaledImage != null)
				{
					// No scaling, but a scaled image lingers - clean it up

					_scaledImage = null;
				}
			}
		}

		/// <summary>
		/// Calculates the amount that the image should be offset in the control
		/// </summary>
		protected virtual void CalculateOffset()
		{
			Rectangle usableRect = _usableRect;
			Size imageSize = _imageRect.Size;

			switch (_imageAlign)
			{
				case ContentAlignment.TopLeft:
					_imageRect.X = usableRect.X;
					_imageRect.Y = usableRect.Y;
					break;
				case ContentAlignment.MiddleLeft:
					_imageRect.X = usableRect.X;
					_imageRect.Y = usableRect.Y + ((usableRect.Height - imageSize.Height) / 2);
					break;
				case ContentAlignment.BottomLeft:
					_imageRect.X = usableRect.X;
					_imageRect.Y = usableRect.Y + usableRect.Height - imageSize.Height;
					break;
				case ContentAlignment.TopCenter:
					_imageRect.X = usableRect.X + ((usableRect.Width - imageSize.Width) / 2);
					_imageRect.Y = usableRect.Y;
					break;
				case ContentAlignment.MiddleCenter:
					_imageRect.X = usableRect.X + ((usableRect.Width - imageSize.Width) / 2);
					_imageRect.Y = usableRect.Y + ((usableRect.Height - imageSize.Height) / 2);
					break;
				case ContentAlignment.BottomCenter:
					_imageRect.X = usableRect.X + ((usableRect.Width - imageSize.Width) / 2);
					_imageRect.Y = usableRect.Y + usableRect.Height - imageSize.Height;
					break;
				case ContentAlignment.TopRight:
					_imageRect.X = usableRect.X + usableRect.Width - imageSize.Width;
					_imageRect.Y = usableRect.Y;
					break;
				case ContentAlignment.MiddleRight:
					_imageRect.X = usableRect.X + usableRect.Width - imageSize.Width;
					_imageRect.Y = usableRect.Y + ((usableRect.Height - imageSize.Height) / 2);
					break;
				case ContentAlignment.BottomRight:
					_imageRect.X = usableRect.X + usableRect.Width - imageSize.Width;
					_imageRect.Y = usableRect.Y + usableRect.Height - imageSize.Height;
					break;
			}

			// A top-aligned image whose top edge ends up above the usable area is moved back so
			// its top edge is visible.
			if ((_imageRect.Y < usableRect.Y) && IsTopAligned(_imageAlign))
			{
				_imageRect.Y = usableRect.Y;
			}
			if ((_imageRect.Height > usableRect.Height) && IsBottomAligned(_imageAlign))
			{
				_imageRect.Y = usableRect.Y + usableRect.Height - _imageRect.Height;
			}
			if ((_imageRect.X < usableRect.X) && IsLeftAligned(_imageAlign))
			{
				_imageRect.X = usableRect.X;
			}
			// A right-aligned image that is wider than the usable area keeps its right edge on the
			// area's right edge.
			if ((_imageRect.Width > usableRect.Width) && IsRightAligned(_imageAlign))
			{
				_imageRect.X = usableRect.X + usableRect.Width - _imageRect.Width;
			}
		}

		/// <summary>
		/// Determines whether the specified alignment is top aligned.
		/// </summary>
		/// <param name="alignment">The alignment.</param>
		/// <returns>
		/// 	<c>true</c> if the specified alignment is top aligned; otherwise, <c>false</c>.
		/// </returns>
		protected bool IsTopAligned(ContentAlignment alignment)
		{
			// ContentAlignment values are single distinct bits, so AND-ing with each value in the
			// top row tests membership in that row.
			return ((alignment & ContentAlignment.TopLeft) != 0) || ((alignment & ContentAlignment.TopCenter) != 0) || ((alignment & ContentAlignment.TopRight) != 0);
		}

		/// <summary>
		/// Determines whether [is bottom aligned] [the specified alignment].
		/// </summary>
		/// <param name="alignment">The alignment.</param>
		/// <returns>
		/// 	<c>true</c> if [is bottom aligned] [the specified alignment]; otherwise, <c>false</c>.
		/// </returns>
		protected bool IsBottomAligned(ContentAlignment alignment)
		{
			return ((alignment & ContentAlignment.BottomLeft) != 0) || ((alignment & ContentAlignment.BottomCenter) != 0) || ((alignment & ContentAlignment.BottomRight) != 0);
		}

		/// <summary>
		/// Determines whether the specified alignment is left aligned.
		/// </summary>
		/// <param name="alignment">The alignment.</param>
		/// <returns>
		/// 	<c>true</c> if the specified alignment is left aligned; otherwise, <c>false</c>.
		/// </returns>
		protected bool IsLeftAligned(ContentAlignment alignment)
		{
			return ((alignment & ContentAlignment.TopLeft) != 0) || ((alignment & ContentAlignment.MiddleLeft) != 0) || ((alignment & ContentAlignment.BottomLeft) != 0);
		}

		/// <summary>
		/// Determines whether the specified alignment is right aligned.
		/// </summary>
		/// <param name="alignment">The alignment.</param>
		/// <returns>
		/// 	<c>true</c> if the specified alignment is right aligned; otherwise, <c>false</c>.
		/// </returns>
		protected bool IsRightAligned(ContentAlignment alignment)
		{
			return ((alignment & ContentAlignment.TopRight) != 0) || ((alignment & ContentAlignment.MiddleRight) != 0) || ((alignment & ContentAlignment.BottomRight) != 0);
		}

		protected override void OnLayout(LayoutEventArgs levent)
		{
			base.OnLayout (levent);

			// Every layout pass marks both size and position as stale, so a resize or reparent
			// always recalculates everything.
			_layoutFlags = LayoutFlags.All;
			LayoutControl();

			this.Invalidate();
		}

		#endregion

		#region Drawing

		/// <summary>
		/// Draws the control elements
		/// </summary>
		/// <param name="e">Paint Event Arguments</param>
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			base.OnPaint(e);

            Graphics g = e.Graphics;

            //paint control background
            _gradientHelper.PaintGradient(e,this.Width, this.Height);

            // Layout required elements

            LayoutControl();

            // if there is no image specified, display centered text in holder
            if (Image == null)
            {
                DrawText(e);
            }
            else // draw image
            {
                DrawImage(g);
				if (IsRubberBanding)
				{
					DrawRubberBand(g);
				}
				if (IsRotated)
				{
					DrawRotatedIndicator(g);
				}
			}

            //draw border around control
            DrawBorder(e);
        }

        /// <summary>
        /// Draws the various borders.
        /// </summary>
        protected virtual void DrawBorder(System.Windows.Forms.PaintEventArgs e)
        {
            // internal control border
            Panel ctlParent = (Panel)Parent;
            Graphics g = e.Graphics;
            Point offset = new Point(-ctlParent.AutoScrollPosition.X, - ctlParent.AutoScrollPosition.Y);
            Rectangle rect = new Rectangle(offset, ctlParent.ClientRectangle.Size);

            // This band is painted in the back colour first and covers the combined width of both
            // borders. It hides any image pixels that fall under the border area before the two
            // borders are drawn on top.
            DrawBorder(g, this.BackColor, ImageBorderWidth + DockBorderWidth, ImageViewBorderStyle.Flat, rect);

            //image border
            DrawBorder(g, ImageBorderColor, ImageBorderWidth, ImageBorderStyle, rect.X + ImageBorderWidth, rect.Y + ImageBorderWidth, rect.Width - (DockBorderWidth * 2), rect.Height - (DockBorderWidth * 2));

            DrawBorder(g, DockBorderColor, DockBorderWidth, DockBorderStyle,rect);
        }

		/// <summary>
		/// Draws a border.
		/// </summary>
		/// <param name="g">The Graphics object for drawing</param>
		/// <param name="borderColor">Color of the border.</param>
		/// <param name="borderWidth">Width of the border.</param>
		/// <param name="borderStyle">The border style.</param>
		/// <param name="rectX">The X position of the rectangle.</param>
		/// <param name="rectY">The Y position of the rectangle.</param>
		/// <param name="rectWidth">The width of the rectangle.</param>
		/// <param name="rectHeight">The height of the rectangle.</param>
		protected virtual void DrawBorder(Graphics g, Color borderColor, int borderWidth, ImageViewBorderStyle borderStyle, int rectX, int rectY, int rectWidth, int rectHeight)
		{
			Rectangle outerRect = new Rectangle(rectX, rectY, rectWidth, rectHeight);

			DrawBorder(g, borderColor, borderWidth, borderStyle, outerRect);
		}

		/// <summary>
		/// Draws a border.
		/// </summary>
		/// <param name="g">The Graphics object for drawing</param>
		/// <param name="borderColor">Color of the border.</param>
		/// <param name="borderWidth">Width of the border.</param>
		/// <param name="borderStyle">The border style.</param>
		/// <param name="outerRect">The outer rect.</param>
		protected virtual void DrawBorder(Graphics g, 
											Color borderColor, 
											int borderWidth, 
											ImageViewBorderStyle borderStyle, 
											Rectangle outerRect)
		{
			switch (borderStyle)
			{
				case ImageViewBorderStyle.Flat:
					DrawRectangle(g, borderColor, 
									borderWidth, 
                                    outerRect.X, 
                                    outerRect.Y, 
                                    outerRect.Width, 
                                    outerRect.Height, 
									true);
					break;
				case ImageViewBorderStyle.Flat3D:
					Draw3DRectangle(g, borderColor, 
                                    outerRect.X,
                                    outerRect.Y,
                                    outerRect.Width, 
                                    outerRect.Height, true);
					// The inner band uses borderWidth - 1 because the 3D line above already takes
					// up the outermost pixel.
					DrawRectangle(g, borderColor, borderWidth - 1, 
                                  outerRect.X + 1, 
                                  outerRect.Y + 1, 
                                  outerRect.Width - 2,
                                  outerRect.Height - 2, true);
					break;
				case ImageViewBorderStyle.RaisedFrame:
					Draw3DRectangle(g, borderColor, 
                                    outerRect.X,
                                    outerRect.Y,
                                    outerRect.Width, 
                                    outerRect.Height, true);
					DrawRectangle(g, borderColor, 
                                  borderWidth - 1, 
                                  outerRect.X + 1, 
                                  outerRect.Y + 1, 
                                  outerRect.Width - 2,
                                  outerRect.Height - 2, true);
					// The sunken inner edge is inset by borderWidth - 1, so it sits at the inner
					// side of the flat band.
					Draw3DRectangle(g, borderColor,
                                   outerRect.X + (borderWidth - 1),
                                   outerRect.Y + (borderWidth - 1), 
                                   outerRect.Width - ((borderWidth - 1) * 2),
                                   outerRect.Height - ((borderWidth - 1) * 2),
                                   false);
					break;
				case ImageViewBorderStyle.Shadow:
					DrawShadowedRectangle(g, borderColor, borderWidth, 
                                          outerRect.X + (borderWidth - 1),
                                          outerRect.Y + (borderWidth - 1), 
                                          outerRect.Width - ((borderWidth - 1) * 2),
                                          outerRect.Height - ((borderWidth - 1) * 2));
					break;
			}
		}

		/// <summary>
		/// Draws a rectangle.
		/// </summary>
		/// <param name="g">The Graphics object for drawing</param>
		/// <param name="color">Color of the rectangle</param>
		/// <param name="x">The X position of the rectangle</param>
		/// <param name="y">The Y position of the rectangle</param>
		/// <param name="width">The width of the rectangle</param>
		/// <param name="height">The height of the rectangle</param>
		protected virtual void DrawRectangle(Graphics g, Color color, int x, int y, int width, int height)
		{
			Pen rectPen = new Pen(color);

			// GDI+ DrawRectangle covers width+1 by height+1 pixels, so 1 is subtracted to keep the
			// outline inside the given size.
			g.DrawRectangle(rectPen, x, y, width - 1, height - 1);

			rectPen.Dispose();
		}

		/// <summary>
		/// Draws the rectangle.
		/// </summary>
		/// <param name="g">The Graphics object for drawing</param>
		/// <param name="color">The color for drawing.</param>
		/// <param name="penWidth">Width of the pen.</param>
		/// <param name="x">The X position of the rectangle.</param>
		/// <param name="y">The Y position of the rectangle.</param>
		/// <param name="width">The width.</param>
		/// <param name="height">The height.</param>
		protected virtual void DrawRectangle(Graphics g, Color color, int penWidth, int x, int y, int width, int height, bool isOuterEdge)
		{
			// One pixel-wide rectangle is drawn per unit of pen width. It steps inward for an
			// outer edge and outward otherwise, so the band grows from the given rectangle. A
			// penWidth of 0 or less draws nothing.
			for (int i = 0; i < penWidth; i++)
			{
				if (isOuterEdge)
				{
					DrawRectangle(g, color, x + i, y + i, width - (i * 2), height - (i * 2));
				}
				else
				{
					DrawRectangle(g, color, x - i, y - i, width + (i *2), height + (i * 2));
				}
			}
		}

		/// <summary>
		/// Draws a 3D rectangle.
		/// </summary>
		/// <param name="g">The Graphics object for drawing</param>
		/// <param name="baseColor">The color of the rectangle</param>
		/// <param name="x">The X position of the rectangle</param>
		/// <param name="y">The Y position of the rectangle</param>
		/// <param name="height">The width of the rectangle</param>
		/// <param name="width">The height of the rectangle</param>
		/// <param name="raised">Toggles whether the rectangle should appear raised or sunken</param>
		protected virtual void Draw3DRectangle(Graphics g, Color baseColor, int x, int y, int width, int height, bool raised)
		{
			Pen leftPen, rightPen;

			if (raised)
			{
				leftPen = new Pen(ControlPaint.Light(baseColor));
				rightPen = new Pen(ControlPaint.Dark(baseColor));
			}
			else
			{
				leftPen = new Pen(ControlPaint.Dark(baseColor));
				rightPen = new Pen(ControlPaint.Light(baseColor));
			}

			Rectangle rect = new Rectangle(x, y, width - 1, height - 1);
			g.DrawLine(leftPen, rect.Left, rect.Top, rect.Right, rect.Top);
			g.DrawLine(leftPen, rect.Left, rect.Top, rect.Left, rect.Bottom);

			g.DrawLine(rightPen, rect.Left, rect.Bottom, rect.Right, rect.Bottom);
			g.DrawLine(rightPen, rect.Right, rect.Top, rect.Right, rect.Bottom);

			leftPen.Dispose();
			rightPen.Dispose();
		}

		/// <summary>
		/// Draws a shadowed rectangle.
		/// </summary>
		/// <param name="g">The Graphics object for drawing</param>
		/// <param name="baseColor">Color of the rectangle</param>
		/// <param name="penWidth">The width of the border (controls the depth of the shadow)</param>
		/// <param name="x">The X position of the rectangle</param>
		/// <param name="y">The Y position of the rectangle</param>
		/// <param name="width">The width of the rectangle</param>
		/// <param name="height">The height of the rectangle</param>
		protected virtual void DrawShadowedRectangle(Graphics g, Color baseColor, int penWidth, int x, int y, int width, int height)
		{
			// Paint basic rectangle

			DrawRectangle(g, baseColor, x, y, width, height);

			// Calculate and draw the shadow

			if (penWidth > 1)
			{
				Color shadowColor = ControlPaint.Light(baseColor);
				// The alpha steps down evenly across 160 levels. For example, a penWidth of 5
				// gives a step of 40, so the shadow rings use alpha 215, 175, 135 and 95, fading
				// outward.
				int colorDiff = 160 / (penWidth - 1);

				for (int i = 1; i < penWidth; i++)
				{
					DrawRectangle(g, Color.FromArgb(255 - (colorDiff * i), shadowColor), x - i, y - i, width + (i * 2), height + (i * 2));
				}
			}
		}

		/// <summary>
		/// Draws a message indicating no image is available in the view control
		/// </summary>
		/// <param name="e">Paint Event Arguments</param>
		protected virtual void DrawText(System.Windows.Forms.PaintEventArgs e)
		{
			Graphics g = e.Graphics;

            Rectangle rect = HolderRectangle;
			SolidBrush brushText = new SolidBrush(_noImageColor);
            SizeF msg_sizeF = g.MeasureString(_noImageMsg, this.Font);
			// The text is centred across the holder size but starts from the image rectangle's
			// origin, which is the usable area once layout has run.
			PointF pointMsg = new PointF(_imageRect.X + ((rect.Width - msg_sizeF.Width) / 2),
                                         _imageRect.Y + ((rect.Height - msg_sizeF.Height) / 2));

			g.DrawString(_noImageMsg, this.Font, brushText, pointMsg);

			// Clean up

			brushText.Dispose();
		}

		/// <summary>
		/// Draws the image.
		/// </summary>
		/// <param name="g">The Graphics object for drawing</param>
		protected virtual void DrawImage(Graphics g)
		{
			// This flag chooses between the pre-scaled copy and the source image. Both are drawn
			// into the same _imageRect.
			if (_scaleToGray)
			{
				g.DrawImage(ScaledImage, _imageRect.X, _imageRect.Y, _imageRect.Width, _imageRect.Height);
			}
			else
			{
				g.DrawImage(Image, _imageRect.X, _imageRect.Y, _imageRect.Width, _imageRect.Height);
			}
		}
		#endregion

		#region ThumbnailCallback

		/// <summary>
		/// Thumbnail callback handler
		/// </summary>
		/// <returns>Always returns false</returns>
		protected bool ThumbnailCallback()
		{
			return false;
		}
		#endregion

		#region Mouse Events

		

		/// <summary>
		/// Gets the previous X location of the mouse.
		/// </summary>
		public int PreviousX
		{
			get { return _previousX; }
		}

		/// <summary>
		/// Gets the previous Y location of the mouse.
		/// </summary>
		public int PreviousY
		{
			get { return _previousY; }
		}

		/// <summary>
		/// Sets the previous location.
		/// </summary>
		/// <param name="e">The <see cref="T:System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
		public void SetPreviousLocation(MouseEventArgs e)
		{
			_previousX = e.X;
			_previousY = e.Y;
		}

		/// <summary>
		/// Sets the current location of the mouse.
		/// </summary>
		/// <param name="e">The <see cref="T:System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
		public void SetCurrentLocation(MouseEventArgs e)
		{
			_currentX = e.X;
			_currentY = e.Y;
			this.Invalidate();
		}

		/// <summary>
		/// Gets the rubber band rectangle.
		/// </summary>
		/// <value>The rubber band rectangle.</value>
		public Rectangle RubberBandRectangle
		{
			get
			{
				// Width or height is negative when the mouse is dragged up or to the left of the
				// start point.
				return new Rectangle(_previousX, _previousY, _currentX - _previousX, _currentY - _previousY);
			}
		}

        

		/// <summary>
		/// Gets or sets a value indicating whether this instance is rubber banding.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance is rubber banding; otherwise, <c>false</c>.
		/// </value>
		public bool IsRubberBanding
		{
			get { return _isRubberBanding; }
			set 
			{ 
				// Rubber banding cannot be switched on while there is no image, because nothing
				// would draw it.
				if (Image == null)
				{
					_isRubberBanding = false;
					return;
				}
				_isRubberBanding = value;
			}
		}

		/// <summary>
		/// Draws the rubber band.
		/// </summary>
		/// <param name="g">The Graphics object for drawing</param>
		private void DrawRubberBand(Graphics g)
		{
			// SetCurrentLocation invalidates, so this outline follows the mouse on every move.
			DrawRectangle(g, Color.Red, _previousX, _previousY, _currentX - _previousX, _currentY - _previousY);
		}

		/// <summary>
		/// Gets or sets a value indicating whether this instance is rotated.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance is rotated; otherwise, <c>false</c>.
		/// </value>
		public bool IsRotated
		{
			get	{ return _isRotated; }
			set { _isRotated = value; }
		}

		/// <summary>
		/// Draws the rotated indicator.
		/// </summary>
		/// <param name="g">The Graphics object for drawing</param>
		private void DrawRotatedIndicator(Graphics g)
		{
			string txtRotatedMsg = Syrinex.Gui.Ultra.Properties.Resources.LabelImageModified;
            Rectangle rect = HolderRectangle;
			SolidBrush brushText = new SolidBrush(Color.Red);
            // The warning uses a fixed 28-point font in the control's font family. It is centred
            // the same way as the no-image text.
            Font font = new Font(Font.FontFamily.Name, 28);
            SizeF msg_sizeF = g.MeasureString(txtRotatedMsg, font);
			PointF pointMsg = new PointF(_imageRect.X + ((rect.Width - msg_sizeF.Width) / 2), _imageRect.Y + ((rect.Height - msg_sizeF.Height) / 2));

			g.DrawString(txtRotatedMsg, font, brushText, pointMsg);

			// Clean up
			brushText.Dispose();
		}

		#endregion
	}
}
