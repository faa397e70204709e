/*
 * Shows an image inside a WinForms user control and lets the user zoom, fit, rotate, pan, crop by
 * dragging a rectangle, and highlight one region, all drawn into a picture box. Image, zoom, fit,
 * alignment, rotation and resize changes lead to ScaleImage. ScaleImage works out the zoom factor
 * from the fit mode, builds a resized and rotated copy of the source image, then places it by
 * alignment or by an earlier crop. UpdateDisplay follows: InternalResize sizes and shows the
 * scrollbars, and ClipImage draws the visible part, the borders and the highlight into a fresh
 * bitmap for the picture box. The scrollbar values hold the clip origin, so scrolling, panning and
 * the Pan methods all move the view through the ValueChanged handlers.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Syrinex.EvvaDex;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace Syrinex.Gui.Ultra.Controls
{
	/// <summary>
	/// Summary description for ImageView.
	/// </summary>
	public class InteractiveImageView : UserControl
	{
		#region Constants
		/// <summary>
		/// Lowest percent that the Zoom and MaxZoom setters accept, and the floor that InternalZoom
		/// clamps to. CalculateFit can still set a smaller factor, including 0, through ZoomFactor.
		/// </summary>
		public const int MINIMUM_ZOOM = 10;
		/// <summary>
		/// Percent that ZoomReset restores.
		/// </summary>
		public const int DEFAULT_ZOOM	= 100;
		#endregion

		#region Private Variables
		private Infragistics.Win.UltraWinScrollBar.UltraScrollBar _verticalScrollbar;
		/// <summary>
		/// Source image as assigned. It is never altered here; every scaled copy is rebuilt from
		/// it.
		/// </summary>
		private Image _image								= null;
		/// <summary>
		/// Resized and rotated copy built by ScaleImage and owned by this control. Each rebuild
		/// disposes the previous copy, and it is disposed when Image becomes null. ClipImage takes
		/// the visible part from it.
		/// </summary>
		private Image _scaledImage							= null;
		private bool _resetOnNewImage						= true;		// used to indicate if the control should reset its zoom/fit/rotate when a new image is assigned.
		/// <summary>
		/// Mouse button that starts a crop drag. Panning uses _panningButton, so with the defaults
		/// a left drag crops and a right drag pans.
		/// </summary>
		private MouseButtons _croppingButton				= MouseButtons.Left;
		private Color _cropColor							= System.Drawing.Color.Red;
		private DashStyle _cropDashStyle					= DashStyle.Dash;
		/// <summary>
		/// Set by ZoomFactor when the factor really changes and cleared by ScaleImage. Zoom and the
		/// crop handler read it to decide whether a rebuild is still due.
		/// </summary>
		private bool _requiresScaling						= false;
		private Infragistics.Win.UltraWinEditors.UltraPictureBox _pictureBox;
		private System.Windows.Forms.Panel _bottomPanel;
		private Infragistics.Win.Misc.UltraLabel _cornerLabel;
		private Infragistics.Win.Misc.UltraLabel _noImageLabel;
		private Infragistics.Win.UltraWinScrollBar.UltraScrollBar _horizontalScrollbar;
		/// <summary>
		/// When false, InternalResize hides every scrollbar. The scrollbar maximums are still
		/// updated, so dragging with the panning button keeps working.
		/// </summary>
		private bool _autoScroll							= false;
		private bool _allowCropping							= true;
		private MouseButtons _panningButton					= MouseButtons.Right;
		private Cursor _panningCursor						= System.Windows.Forms.Cursors.SizeAll;
		private int _clipX									= 0;	// x-coordinate of image from which it is clipped for zooming & panning
		private int _clipY									= 0;
		/// <summary>
		/// Top-left point in the picture box where the visible part of the scaled copy is drawn.
		/// ResetOffset puts it just inside the borders. Alignment can replace it on an axis where
		/// the copy is smaller than the drawing area.
		/// </summary>
		private int _offsetX								= 0;
		private int _offsetY								= 0;
		/// <summary>
		/// True only inside the Image setter, and only when an image was already shown. ScaleImage
		/// then skips fit and alignment unless ResetOnNewImage is set, so the current zoom and clip
		/// are kept.
		/// </summary>
		private bool _isNewImage							= false;  // indicates whether <i> member refers to a new image.
		/// <summary>
		/// Scale from source pixels to scaled-copy pixels, capped at _maxZoom. A value of 0
		/// stretches the copy to the drawing area (BestFitUsingOriginalSize).
		/// </summary>
		private float _zoomFactor							= 1.0F;
		private int _zoomIncrement							= 15;
		private float _maxZoom								= 2.0F; //200%
		/// <summary>
		/// While true, ScaleImage returns at once, so property changes only record state until
		/// ResumeImageRendering rebuilds.
		/// </summary>
		private bool _suspendImageRendering					= false;
		private bool _isDrawingCroppingRectangle			= false;
		/// <summary>
		/// True after a crop drag completes. _clipX and _clipY then hold source-pixel coordinates,
		/// which ScaleImage multiplies by the new zoom instead of realigning. Zoom, ImageAlign and
		/// RotateReset clear it.
		/// </summary>
		private bool _isCropped								= false;
		/// <summary>
		/// Start and size of the crop drag in picture-box pixels, as the mouse events report them.
		/// </summary>
		private int _cropX									= 0;
		private int _cropY									= 0;
		private int _cropWidth								= 0;
		private int _cropHeight								= 0;
		/// <summary>
		/// Pen for the crop rubber band, built on each crop mouse-down from CropColor and
		/// CropDashStyle.
		/// </summary>
		private Pen _cropPen								= null;
		private bool _isPanning								= false;
		/// <summary>
		/// Last mouse position during a pan. Each move scrolls by the difference from it and then
		/// stores the new position.
		/// </summary>
		private int _panningX								= 0;
		private int _panningY								= 0;
		/// <summary>
		/// Number of clockwise quarter turns. The rotate methods and the RotateFlipType setter keep
		/// it in 0..3.
		/// </summary>
		private int _rotatePosition							= 0;
		/// <summary>
		/// The image and dock border widths add up in BorderSize, and the drawing area loses twice
		/// that sum on each axis.
		/// </summary>
		private int _imgBorderWidth							= 1;
		private Color _imgBorderColor						= System.Drawing.Color.Black;
		private ImageViewBorderStyle _imgBorderStyle		= ImageViewBorderStyle.Flat;
		private int _dockBorderWidth						= 4;
		private Color _dockBorderColor						= System.Drawing.SystemColors.Control;
		private ImageViewBorderStyle _dockBorderStyle		= ImageViewBorderStyle.Flat;
		private ContentAlignment _imageAlign				= ContentAlignment.TopRight;
		private bool _fillBorder							= false;
		private DisplayFit _imageFit						= DisplayFit.Normal;
		/// <summary>
		/// One matrix reused for tinting by ClipImage and DrawHighlights. Each sets the red, green
		/// and blue diagonal entries before drawing, so values left by the other are overwritten.
		/// </summary>
		private ColorMatrix _colorMatrix					= new ColorMatrix();  // performance
		private bool _showHighlights						= false;
		private Color _highlightColor						= System.Drawing.Color.Yellow;
		private Rectangle _originalHighlightRectangle		= System.Drawing.Rectangle.Empty; // Regular image highlight coordinates when image is 100%
		/// <summary>
		/// Derived from _originalHighlightRectangle by RotateAndZoomHighlightRectangle: aligned,
		/// rotated and multiplied by the zoom, in scaled-copy pixels. HighlightRectangle returns
		/// this value.
		/// </summary>
		private Rectangle _highlightRectangle				= System.Drawing.Rectangle.Empty;
		/// <summary>
		/// Corner or edge of the source image that the highlight's X and Y are measured from.
		/// </summary>
		private ContentAlignment _highlightAlignment		= ContentAlignment.TopLeft;
		private System.ComponentModel.Container components;
		#endregion

		#region Constructor & Dispose
		/// <summary>
		/// Instantiates a new instance of the <see cref="InteractiveImageView"/> class.
		/// </summary>
		public InteractiveImageView() : base()
		{
			InitializeComponent();
			// Sets the starting colors; LoadColors applies them again on every theme change.
			InternalLoadColors();
			// ThemeChanged is reached through the type name, so it is a static event, and Dispose
			// removes this handler again.
			Infragistics.Win.XPThemes.ThemeChanged += new EventHandler(this.LoadColors);

			// performance
			_colorMatrix.Matrix00 = 1.0F;
			// With the whole diagonal at 1 the matrix is an identity. Later code overwrites only
			// entries 00, 11 and 22, so alpha and the constant term stay 1.
			_colorMatrix.Matrix11 = 1.0F;
			_colorMatrix.Matrix22 = 1.0F;
			_colorMatrix.Matrix33 = 1.0F;
			_colorMatrix.Matrix44 = 1.0F;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// A new delegate for the same method and target compares equal, so this removes
				// the constructor's handler and the static event stops referencing the control.
				Infragistics.Win.XPThemes.ThemeChanged -= new EventHandler(this.LoadColors);
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			this._verticalScrollbar = new Infragistics.Win.UltraWinScrollBar.UltraScrollBar();
			this._pictureBox = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
			this._bottomPanel = new System.Windows.Forms.Panel();
			this._horizontalScrollbar = new Infragistics.Win.UltraWinScrollBar.UltraScrollBar();
			this._cornerLabel = new Infragistics.Win.Misc.UltraLabel();
			this._noImageLabel = new Infragistics.Win.Misc.UltraLabel();
			((System.ComponentModel.ISupportInitialize)(this._verticalScrollbar)).BeginInit();
			this._bottomPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._horizontalScrollbar)).BeginInit();
			this.SuspendLayout();
			// 
			// _verticalScrollbar
			// 
			this._verticalScrollbar.Dock = System.Windows.Forms.DockStyle.Right;
			this._verticalScrollbar.Location = new System.Drawing.Point(423, 0);
			this._verticalScrollbar.Name = "_verticalScrollbar";
			this._verticalScrollbar.NonAutoSize = new System.Drawing.Size(17, 224);
			this._verticalScrollbar.ScrollBarInfo.Enabled = true;
			this._verticalScrollbar.ScrollBarInfo.Orientation = System.Windows.Forms.Orientation.Vertical;
			this._verticalScrollbar.ScrollBarInfo.SetFocusOnClick = true;
			this._verticalScrollbar.ScrollBarInfo.SmallChange = 2;
			this._verticalScrollbar.Size = new System.Drawing.Size(17, 207);
			this._verticalScrollbar.TabIndex = 1;
			this._verticalScrollbar.Visible = false;
			this._verticalScrollbar.Scroll += new System.Windows.Forms.ScrollEventHandler(this._verticalScrollbar_Scroll);
			this._verticalScrollbar.ValueChanged += new System.EventHandler(this._verticalScrollbar_ValueChanged);
			// 
			// _pictureBox
			// 
			appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.BackwardDiagonal;
			this._pictureBox.Appearance = appearance1;
			this._pictureBox.BorderShadowColor = System.Drawing.Color.Empty;
			this._pictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this._pictureBox.Location = new System.Drawing.Point(0, 0);
			this._pictureBox.Name = "_pictureBox";
			this._pictureBox.ScaleImage = Infragistics.Win.ScaleImage.Never;
			this._pictureBox.Size = new System.Drawing.Size(423, 207);
			this._pictureBox.TabIndex = 2;
			this._pictureBox.Visible = false;
			this._pictureBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this._pictureBox_MouseDown);
			this._pictureBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this._pictureBox_MouseMove);
			this._pictureBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this._pictureBox_MouseUp);
			// 
			// _bottomPanel
			// 
			this._bottomPanel.Controls.Add(this._horizontalScrollbar);
			this._bottomPanel.Controls.Add(this._cornerLabel);
			this._bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._bottomPanel.Location = new System.Drawing.Point(0, 207);
			this._bottomPanel.Name = "_bottomPanel";
			this._bottomPanel.Size = new System.Drawing.Size(440, 17);
			this._bottomPanel.TabIndex = 3;
			this._bottomPanel.Visible = false;
			// 
			// _horizontalScrollbar
			// 
			this._horizontalScrollbar.Dock = System.Windows.Forms.DockStyle.Fill;
			this._horizontalScrollbar.Location = new System.Drawing.Point(0, 0);
			this._horizontalScrollbar.Name = "_horizontalScrollbar";
			this._horizontalScrollbar.NonAutoSize = new System.Drawing.Size(423, 17);
			this._horizontalScrollbar.ScrollBarInfo.Enabled = true;
			this._horizontalScrollbar.ScrollBarInfo.SetFocusOnClick = true;
			this._horizontalScrollbar.ScrollBarInfo.SmallChange = 2;
			this._horizontalScrollbar.Size = new System.Drawing.Size(423, 17);
			this._horizontalScrollbar.TabIndex = 1;
			this._horizontalScrollbar.Visible = false;
			this._horizontalScrollbar.Scroll += new System.Windows.Forms.ScrollEventHandler(this._horizontalScrollbar_Scroll);
			this._horizontalScrollbar.ValueChanged += new System.EventHandler(this._horizontalScrollbar_ValueChanged);
			// 
			// _cornerLabel
			// 
			appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			this._cornerLabel.Appearance = appearance2;
			this._cornerLabel.Dock = System.Windows.Forms.DockStyle.Right;
			this._cornerLabel.Location = new System.Drawing.Point(423, 0);
			this._cornerLabel.Name = "_cornerLabel";
			this._cornerLabel.Size = new System.Drawing.Size(17, 17);
			this._cornerLabel.TabIndex = 0;
			this._cornerLabel.Visible = false;
			// 
			// _noImageLabel
			// 
			appearance3.BackColor = System.Drawing.SystemColors.ControlLightLight;
			appearance3.BackColor2 = System.Drawing.SystemColors.Control;
			appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.BackwardDiagonal;
			appearance3.FontData.BoldAsString = "True";
			appearance3.TextHAlignAsString = "Center";
			appearance3.TextVAlignAsString = "Middle";
			this._noImageLabel.Appearance = appearance3;
			this._noImageLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._noImageLabel.Location = new System.Drawing.Point(0, 0);
			this._noImageLabel.Name = "_noImageLabel";
			this._noImageLabel.Padding = new System.Drawing.Size(20, 0);
			this._noImageLabel.Size = new System.Drawing.Size(440, 224);
			this._noImageLabel.TabIndex = 4;
			this._noImageLabel.Text = "No Image Available";
			// 
			// InteractiveImageView
			// 
			this.Controls.Add(this._pictureBox);
			this.Controls.Add(this._verticalScrollbar);
			this.Controls.Add(this._bottomPanel);
			this.Controls.Add(this._noImageLabel);
			this.Name = "InteractiveImageView";
			this.Size = new System.Drawing.Size(440, 224);
			((System.ComponentModel.ISupportInitialize)(this._verticalScrollbar)).EndInit();
			this._bottomPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._horizontalScrollbar)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Public Properties

		/// <summary>
		/// Gets or sets the appearance for the <see cref="InteractiveImageView" />.
		/// </summary>
		public Infragistics.Win.AppearanceBase Appearance
		{
			get { return this._pictureBox.Appearance; }
			set
			{
				// The same appearance object goes to both the picture box and the corner label, so
				// the corner square between the scrollbars matches the background.
				this._pictureBox.Appearance = value;
				this._cornerLabel.Appearance = value;
			}
		}

		/// <summary>
		///Gets or sets the image label text.
		/// </summary>
		[DefaultValue(typeof(String), "No Image Available.")]
		[Description("The string to be displayed when no image is available.")]
		[Category("Misc")]
		public string NoImageText
		{
			// Text of the label shown while no image is set; the picture box that covers it is
			// hidden while Image is null.
			get { return this._noImageLabel.Text; }
			set { this._noImageLabel.Text = value; }
		}

		/// <summary>
		/// Gets or sets the image label appearance.
		/// </summary>
		public Infragistics.Win.AppearanceBase NoImageAppearance
		{
			get { return this._noImageLabel.Appearance; }
			set { this._noImageLabel.Appearance = value;}
		}


		/// <summary>
		/// Gets or sets the image to be displayed.
		/// </summary>
		[
		DefaultValue(typeof(Image), ""), 
		Description("The image to display in the control"),
		Category("Misc")
		]
		public Image Image 
		{
			get {return this._image;}
			set
			{
				// Records whether an image was already shown before this one replaces it. With
				// ResetOnNewImage false, this lets ScaleImage keep the current zoom, clip and
				// offset for the replacement.
				this._isNewImage = (this._image != null);
				this._image = value;
				_pictureBox.Visible = (this._image != null);
				// Forces the rebuild flag. With a null value, ScaleImage only disposes the old
				// scaled copy.
				this._requiresScaling = true;
				this.ScaleImage();

				// Cleared right away so that later rebuilds from any other trigger always refit
				// and realign.
				this._isNewImage = false;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether scroll bars are auto shown.
		/// </summary>
		[
		DefaultValue(typeof(bool), "false"),
		Description("Tells the control whether or not to automatically show scrollbars if the image size exceeds the control size."),
		Category("Misc")
		]
		public bool ImageAutoScroll
		{
			get { return _autoScroll; }
			set
			{
				_autoScroll = value;
				// Only shows or hides the scrollbars and adjusts their maximums; the image is not
				// rescaled.
				this.InternalResize();
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the image view should be reset when a new image is assigned (fit/zoom/alignment).
		/// </summary>
		[
		DefaultValue(typeof(bool), "true"),
		Description("Tells the control whether the image view should be reset when a new image is assigned (fit/zoom/alignment)."),
		Category("Misc")
		]
		public bool ResetOnNewImage
		{
			get { return _resetOnNewImage; }
			set
			{
				this._resetOnNewImage = value;
			}
		}
    
		/// <summary>
		/// Checked only when the crop button goes down, so a drag already in progress still
		/// finishes if this turns false.
		/// </summary>
		[
		DefaultValue(typeof(bool), "true"),
		Description("Determines whether user is allowed to crop."),
		Category("Cropping")
		]
		public bool AllowCropping
		{
			get { return _allowCropping; }
			set { _allowCropping = value;}
		}

		/// <summary>
		/// Read when a crop drag starts, as is CropDashStyle, so a change applies from the next
		/// drag.
		/// </summary>
		[
		DefaultValue(typeof(Color), "Red"),
		Description("The color of the rectangle to be drawn for cropping."),
		Category("Cropping")
		]
		public Color CropColor
		{
			get { return this._cropColor; }
			set { this._cropColor = value; }
		}

		[
		DefaultValue(typeof(DashStyle), "Dash"),
		Description("The style of the rectangle to be drawn for cropping."),
		Category("Cropping")
		]
		public DashStyle CropDashStyle
		{
			get { return this._cropDashStyle; }
			set { this._cropDashStyle = value; }
		}

		/// <summary>
		/// Applied to the picture box at each pan start. MouseUp always restores the default
		/// cursor.
		/// </summary>
		[
		DefaultValue(typeof(Cursor), "SizeAll"),
		Description("The style of the cursor to be shown while panning."),
		Category("Panning")
		]
		public Cursor PanningCursor
		{
			get { return this._panningCursor; }
			set { this._panningCursor = value; }
		}

		[
		DefaultValue(typeof(int), "100"),
		Description("The current zoom percent. Must be a positive and non-zero value."),
		Category("Zooming")
		]
		public int Zoom
		{
			// Factor times 100, truncated toward zero. It reads 0 while the stretched
			// BestFitUsingOriginalSize fit is active.
			get { return (int) (this.ZoomFactor * 100); }
			set
			{
				// Values under 10 throw. Values above MaxZoom are accepted but the ZoomFactor
				// setter caps them: setting 500 with the default limit reads back 200.
				if (value < MINIMUM_ZOOM)
					throw new ArgumentException(String.Format("Zoom Factor must be greater than: {0}%." ,MINIMUM_ZOOM),"Zoom");

				this.ZoomFactor = value/100.0F;
				// A manual zoom drops any crop, so ScaleImage realigns instead of scaling the crop
				// origin.
				this._isCropped = false;
				
				// Reset the ImageFit
				this.ImageFit = Syrinex.EvvaDex.DisplayFit.Custom;

				// Switching to Custom makes CalculateFit keep the factor just set. If ImageFit was
				// already Custom its setter does not rebuild, so this call does. If the setter did
				// rebuild, the flag is normally cleared already.
				if (this._requiresScaling)
					ScaleImage();
			}
		}

		[DefaultValue(typeof(int), "15")]
		[Description("The increment used to calculate zooming in/out.")]
		[Category("Zooming")]
		public int ZoomIncrement
		{
			get { return this._zoomIncrement; }
			set
			{
				// Must be positive. ZoomIn and ZoomOut add or subtract it as percentage points.
				if (value <= 0)
					throw new ArgumentException("Zoom Increment must be positive and non-zero.", "ZoomIncrement");
				this._zoomIncrement = value;
			}
		}

		[
		DefaultValue(typeof(int), "200"),
		Description("The maximum zoom percent. Must be a positive and non-zero value."),
		Category("Zooming")
		]
		public int MaxZoom
		{
			// Stored as a factor (200 percent is 2.0). Lowering it does not shrink the current
			// zoom until ZoomFactor is next assigned, which CalculateFit does on each realigning
			// rebuild.
			get { return (int) (_maxZoom * 100.0F); }
			set
			{
				if (value < MINIMUM_ZOOM)
					throw new ArgumentException(String.Format("Zoom Factor must be greater than: {0}%.", MINIMUM_ZOOM),"Zoom");
				this._maxZoom  = value / 100.0F;
			}
		}
		#endregion

		#region Private & Protected Properties

		/// <summary>
		/// Gets or sets a value indicating the ZoomFactor.
		/// </summary>
		private float ZoomFactor
		{
			get {return this._zoomFactor;}
			set
			{
				// Caps at _maxZoom but has no lower bound; Zoom and the crop handler apply their
				// own floor. Example: 2.5 with the default limit becomes 2.0.
				float val = (value > this._maxZoom) ? _maxZoom : value;

				// The flag is set only on a real change, so assigning the same factor again does
				// not force a rebuild.
				if (this._zoomFactor != val)
				{
					this._requiresScaling = true;
					this._zoomFactor = val;
				}
			}
		}

		[
		DefaultValue(typeof(ImageViewBorderStyle), "Flat"),
		Description("The style of the image border"),
		Category("Borders")
		]
		public ImageViewBorderStyle ImageBorderStyle
		{
			get { return this._imgBorderStyle; }
			set
			{
				this._imgBorderStyle = value;
				// Border changes only run InternalResize and ClipImage. The zoom and the scaled
				// copy keep their size even though DrawingSize grows or shrinks.
				this.UpdateDisplay();
			}
		}

		[DefaultValue(typeof(int), "1")]
		[Description("The width of the image border")]
		[Category("Borders")]
		public int ImageBorderWidth
		{
			get { return this._imgBorderWidth; }
			set
			{
				// Recomposes only when the width really differs.
				if (this._imgBorderWidth != value)
				{
					this._imgBorderWidth = value;
					this.UpdateDisplay();
				}
			}
		}

		[
		DefaultValue(typeof(Color), "Black"),
		Description("The color of the image border"),
		Category("Borders")
		]
		public Color ImageBorderColor
		{
			get { return this._imgBorderColor; }
			set
			{
				this._imgBorderColor = value;
				this.UpdateDisplay();
			}
		}

		[
		DefaultValue(typeof(ImageViewBorderStyle), "Flat"),
		Description("The style of the control docking border"),
		Category("Borders")
		]
		public ImageViewBorderStyle DockBorderStyle
		{
			get { return this._dockBorderStyle; }
			set
			{
				this._dockBorderStyle = value;
				this.UpdateDisplay();
			}
		}

		[
		DefaultValue(typeof(int), "4"),
		Description("The width of the control docking border"),
		Category("Borders")
		]
		public int DockBorderWidth
		{
			get { return this._dockBorderWidth; }
			set 
			{
				if (this._dockBorderWidth != value)
				{
					this._dockBorderWidth = value;
					this.UpdateDisplay();
				}
			}
		}

		[
		DefaultValue(typeof(Color), "Control"),
		Description("The color of the control docking border"),
		Category("Borders")
		]
		public virtual Color DockBorderColor
		{
			get { return this._dockBorderColor; }
			set 
			{
				this._dockBorderColor = value;
				this.UpdateDisplay();
			}
		}
    
		[
		DefaultValue(typeof(bool), "False"),
		Description("Determines whether or not the image should be filled with the DockBorderColor if the item is selected."),
		Category("Borders")
		]
		public bool FillBorder
		{
			// Read by ClipImage; changing it does not redraw until the next composition.
			get { return this._fillBorder; }
			set { this._fillBorder = value; }
		}

		private int BorderSize
		{
			// With the defaults this is 1 + 4 = 5 pixels per side.
			get {return (this._imgBorderWidth + this._dockBorderWidth); }
		}

		private Size DrawingSize
		{
			get
			{
				// We adjust the size of the image to be drawn based on the borders and other elements.
				int totalBorder						= this.BorderSize * 2;
				// With the defaults, a 423 x 207 picture box gives 413 x 197. The result goes
				// negative when the box is smaller than twice BorderSize.
				Size size							= new Size(_pictureBox.Size.Width, _pictureBox.Size.Height);

				size.Height							-= totalBorder;
				size.Width							-= totalBorder;
				return size;
			}
		}

		[
		DefaultValue(typeof(DisplayFit), "Normal"),
		Description("The method of fitting the image inside of the control"),
		Category("Layout"),
		]
		public DisplayFit ImageFit 
		{
			get {return this._imageFit;}
			set 
			{
				// A rebuild runs only when the mode really changes.
				if (this._imageFit != value)
				{
					this._imageFit = value;
					this.ScaleImage();
				}
			}
		}

		[
		DefaultValue(typeof(ContentAlignment), "TopRight"),
		Description("The method of aligning the image inside of the control"),
		Category("Layout"),
		]
		public virtual ContentAlignment ImageAlign 
		{
			get {return this._imageAlign;}
			set 
			{
				if (this._imageAlign != value)
				{
					this._imageAlign = value;
					// A new alignment discards any crop so that the alignment places the image.
					this._isCropped = false;
					this.ScaleImage();
				}
			}
		}

		[DefaultValue(typeof(ContentAlignment), "MiddleRight")]
		[Description("Alignment of the highlights.")]
		[Category("Highlights")]
		public ContentAlignment HighlightAlignment 
		{
			get {return this._highlightAlignment;}
			set 
			{
				_highlightAlignment = value;
				// Only recomposes. _highlightRectangle keeps the position worked out under the
				// previous alignment until ScaleImage or the HighlightRectangle setter calls
				// RotateAndZoomHighlightRectangle.
				ClipImage();
			}
		}


		[DefaultValue(typeof(bool), "false")]
		[Description("Turns highlighting on/off.")]
		[Category("Highlights" )]
		public bool ShowHighlights {
			get {return _showHighlights;}
			set {
				_showHighlights = value;
				// Runs a full rebuild, which also recomputes the highlight rectangle.
				ScaleImage();
			}
		}

		[DefaultValue(typeof (Color), "Yellow")]
		[Description("Sets the Color of the highlights.")]
		[Category("Highlights")]
		public Color HighlightColor {
			get {return _highlightColor;}
			set {
				_highlightColor = value;
				// The color only matters when the image is composed, so redrawing the composite is
				// enough.
				ClipImage();
			}
		}

		[DefaultValue(typeof (Rectangle), "Empty")]
		[Description("The rectangle to be highlighted at zoom 100%.")]
		[Category("Highlights")]
		public Rectangle HighlightRectangle {
			// Returns the derived rectangle in rotated, zoomed scaled-copy pixels, not the value
			// assigned. With an image shown, no rotation and TopLeft alignment, setting (10, 10,
			// 50, 20) at 50% reads back (5, 5, 25, 10).
			get {return this._highlightRectangle;}
			set {
				// Stores the unrotated rectangle at 100%. The derived rectangle is recomputed
				// before the redraw.
				_originalHighlightRectangle = value;			
				RotateAndZoomHighlightRectangle();
				ClipImage();
			}
		}

		[DefaultValue(typeof(RotateFlipType), "RotateNoneFlipNone")]
		[Description("Describes the current position of the image.")]
		[Category("Rotation")]
		public RotateFlipType RotateFlipType 
		{
			get {
				RotateFlipType flip = RotateFlipType.RotateNoneFlipNone;
				// The rotate methods wrap the position, so only these four cases occur.
				switch (this._rotatePosition)
				{
					case 0: 
						flip = RotateFlipType.RotateNoneFlipNone;
						break;
					case 1: 
						flip = RotateFlipType.Rotate90FlipNone;
						break;
					case 2: 
						flip = RotateFlipType.Rotate180FlipNone;
						break;
					case 3: 
						flip = RotateFlipType.Rotate270FlipNone;
						break;
				}
				return flip;
			}
			set 
			{
				// Only the four unflipped rotations change the position. Any flipped value leaves
				// it as is, though the image is still rebuilt.
				switch (value)
				{
					case RotateFlipType.RotateNoneFlipNone:
						this._rotatePosition = 0;
						break;
					case RotateFlipType.Rotate90FlipNone:
						this._rotatePosition = 1;
						break;
					case RotateFlipType.Rotate180FlipNone:
						this._rotatePosition = 2;
						break;
					case RotateFlipType.Rotate270FlipNone:
						this._rotatePosition = 3;
						break;
				}
				this.ScaleImage();
			}
		}
		#endregion
		
		#region Public Methods

		/// <summary>
		/// Suspends the image rendering.
		/// </summary>
		public void SuspendImageRendering()
		{
			// Use with ResumeImageRendering; its single rebuild applies every change made in
			// between.
			this._suspendImageRendering = true;
		}

		/// <summary>
		/// Resumes the image rendering.
		/// </summary>
		public void ResumeImageRendering()
		{
			this._suspendImageRendering = false;
			this.ScaleImage();
		}

		/// <summary>
		/// Moves the view left.
		/// </summary>
		public void PanLeft()
		{
			if (this._horizontalScrollbar.Visible)
			{
				// Steps by one twenty-fifth of the scroll range, at least 1: Minimum 0 and Maximum
				// 500 give 20 pixels. Setting Value raises ValueChanged, which moves the clip and
				// recomposes. Does nothing while the scrollbar is hidden, including when
				// ImageAutoScroll is off.
				int shift						= Math.Max(1, (this._horizontalScrollbar.Maximum - this._horizontalScrollbar.Minimum) / 25);
				this._horizontalScrollbar.Value = Math.Max(this._horizontalScrollbar.Minimum, this._horizontalScrollbar.Value - shift);
			}
		}

		/// <summary>
		/// Moves the view right.
		/// </summary>
		public void PanRight()
		{
			if (this._horizontalScrollbar.Visible)
			{
				int shift						= Math.Max(1, (this._horizontalScrollbar.Maximum - this._horizontalScrollbar.Minimum) / 25);
				// Same step rule as PanLeft, clamped to Maximum.
				this._horizontalScrollbar.Value = Math.Min(this._horizontalScrollbar.Maximum, this._horizontalScrollbar.Value + shift);
			}
		}

		/// <summary>
		/// Moves the view up.
		/// </summary>
		public void PanUp()
		{
			if (this._verticalScrollbar.Visible)
			{
				// Vertical version of PanLeft, clamped to Minimum.
				int shift						= Math.Max(1, (this._verticalScrollbar.Maximum - this._verticalScrollbar.Minimum) / 25);
				this._verticalScrollbar.Value	= Math.Max(this._verticalScrollbar.Minimum, this._verticalScrollbar.Value - shift);
			}
		}

		/// <summary>
		/// Moves the view down.
		/// </summary>
		public void PanDown()
		{
			if (this._verticalScrollbar.Visible)
			{
				// Vertical version of PanRight, clamped to Maximum.
				int shift						= Math.Max(1, (this._verticalScrollbar.Maximum - this._verticalScrollbar.Minimum) / 25);
				this._verticalScrollbar.Value	= Math.Min(this._verticalScrollbar.Maximum, this._verticalScrollbar.Value + shift);
			}
		}

		/// <summary>
		/// Zooms the image in.
		/// </summary>
		public void ZoomIn()
		{
			// Example: at 100% with the default increment this asks for 115%, which the MaxZoom
			// cap may lower.
			this.InternalZoom(this._zoomIncrement);
		}

		/// <summary>
		/// Zooms the image out.
		/// </summary>
		public void ZoomOut()
		{
			// Example: at 20% this asks for 5%, which InternalZoom raises to MINIMUM_ZOOM.
			this.InternalZoom(_zoomIncrement * -1);
		}

		/// <summary>
		/// Resets the zoom.
		/// </summary>
		public void ZoomReset()
		{
			// The clip is cleared first. The Zoom setter then drops any crop, switches to Custom
			// fit, and rebuilds when the factor or fit changes.
			this._clipX	= 0;
			this._clipY	= 0;
			this.Zoom	= DEFAULT_ZOOM;
		}

		public void ExternalOnSizeChanged()
		{
			// Reading Handle makes sure the window handle exists before the docking changes below.
			_ = this.Handle;

			// When we are docked, the scrollbars don't update the control so we have to force it by adjusting the dock style.
			this._noImageLabel.Dock			= DockStyle.None;
			this._pictureBox.Dock			= DockStyle.None;
			this._noImageLabel.Dock			= DockStyle.Fill;
			this._pictureBox.Dock			= DockStyle.Fill;
		}

		/// <summary>
		/// Resets the rotation.
		/// </summary>
		public void RotateReset()
		{
			// Returns to no rotation and drops any crop.
			this._rotatePosition			= 0;
			this._isCropped					= false;

			// With no scaled copy there is nothing to remap; the next rebuild uses the new
			// position.
			if (this._scaledImage == null)
				return;

			// Reuses the clockwise clip mapping, computed from the old copy. The crop was just
			// dropped, so ScaleImage then replaces this clip with the aligned one.
			int clipX						= this._clipX;
			this._clipX						= this._scaledImage.Size.Height - (this._clipY + this._pictureBox.Size.Height);
			this._clipY						= clipX;
			this.ScaleImage();
		}

		/// <summary>
		/// Rotates the image clockwise.
		/// </summary>
		public void RotateClockwise()
		{
			// Wraps from 3 back to 0 so the value stays a quarter-turn count.
			this._rotatePosition++;
			if (this._rotatePosition > 3)
				this._rotatePosition		= 0;

			if (this._scaledImage == null)
				return;

			// Maps the clip through a clockwise turn: the old view's bottom-left corner becomes
			// its new top-left. Example: a copy 800 x 600, view height 207 and clip (100, 50) give
			// (343, 100). The old copy is used, before ScaleImage rotates the new one.
			int clipX						= this._clipX;
			this._clipX						= this._scaledImage.Size.Height - (this._clipY + this._pictureBox.Size.Height);
			this._clipY						= clipX;
			// Without a crop, ScaleImage realigns and overwrites this clip. With a crop, it
			// multiplies the clip by the zoom factor.
			this.ScaleImage();
		}

		/// <summary>
		/// Rotates the image counter clockwise.
		/// </summary>
		public void RotateCounterClockwise()
		{
			this._rotatePosition--;
			if (this._rotatePosition < 0)
				this._rotatePosition		= 3;

			if (this._scaledImage == null)
				return;

			// Counterclockwise mapping: the old view's top-right corner becomes the new top-left.
			// Example: a copy 800 x 600, view width 423 and clip (100, 50) give (50, 277).
			int clipY						= this._clipY;
			this._clipY						= this._scaledImage.Size.Width - (this._clipX + this._pictureBox.Size.Width);
			this._clipX						= clipY;
			this.ScaleImage();
		}

		#endregion

		#region Private Methods
		/// <summary>
		/// Zooms the image in or out by a specified amount.
		/// </summary>
		/// <param name="deltaZoom"></param>
		private void InternalZoom(int deltaZoom)
		{
			// Adds percentage points to the factor. While the stretched fit holds factor 0, one
			// zoom-in step from 0 gives 15%.
			float zoomFactor	= this.ZoomFactor + (deltaZoom / 100.0F);
			// Floored at MINIMUM_ZOOM here so ZoomOut never makes the Zoom setter throw.
			this.Zoom			= Math.Max((int)(zoomFactor * 100), MINIMUM_ZOOM);
		}

		/// <summary>
		/// Rescales the image.
		/// </summary>
		private void ScaleImage()
		{
			if (this._suspendImageRendering)
				return;

			// Clearing Image disposes the scaled copy. The picture box keeps its last composite,
			// but the Image setter hides it.
			if (this._image == null && this._scaledImage != null)
			{
				this._scaledImage.Dispose();
				this._scaledImage = null;
			}

			if (this._image != null)
			{
				Size size				= this.DrawingSize;

				// The fit is recalculated on every rebuild except when a replacing image keeps the
				// current view. Custom keeps the factor; the other fits recompute it from
				// DrawingSize.
				if (!this._isNewImage || this.ResetOnNewImage)
					this.CalculateFit();
        
				Size scalingFactor		= new System.Drawing.Size(0,0);

				// A factor of 0, as the BestFitUsingOriginalSize fit sets it, stretches the copy
				// to the drawing area instead of scaling it proportionally.
				if (this.ZoomFactor != 0)
				{
					// Example: a 1000 x 500 image at 0.394 becomes 394 x 197; the int cast
					// truncates.
					scalingFactor.Width		= (int) ( this._image.Size.Width * this.ZoomFactor);
					scalingFactor.Height	= (int) ( this._image.Size.Height * this.ZoomFactor);
				}
				else
				{
					scalingFactor.Width	=	size.Width;
					scalingFactor.Height	=	size.Height;
				}

				// A drawing area smaller than the borders gives negative sizes here, so they are
				// floored at 0.
				if (scalingFactor.Width < 0)
				{
					scalingFactor.Width = 0;
				}
				if (scalingFactor.Height < 0)
				{
					scalingFactor.Height = 0;
				}

				if (this._scaledImage == null)
				{
					// First image. 
					this._scaledImage			= new Bitmap(this._image, scalingFactor);
				}
				this._requiresScaling		= false;
        
				if (this._scaledImage != null)
					this._scaledImage.Dispose();
				// The source is resized first and rotated afterwards, so a quarter turn swaps the
				// copy's width and height.
				this._scaledImage			= new Bitmap(this._image, scalingFactor);

				switch (this._rotatePosition)
				{
					case 1:
						this._scaledImage.RotateFlip(RotateFlipType.Rotate90FlipNone);
						break;
					case 2:
						this._scaledImage.RotateFlip(RotateFlipType.Rotate180FlipNone);
						break;
					case 3:
						this._scaledImage.RotateFlip(RotateFlipType.Rotate270FlipNone);
						break;
				}
        
				// ResetOffset runs on every such rebuild, so offsets from an earlier alignment
				// never carry over.
				if (!this._isNewImage || this.ResetOnNewImage)
				{
					this.ResetOffset();
					// Without a crop, the alignment rebuilds the clip. On an axis where the copy
					// is larger than the drawing area, the clip scrolls to the aligned edge; where
					// it is smaller, the offset moves it. TopRight with a copy 600 wide in 413
					// gives clip 187; with a copy 300 wide it gives offset 113. TopLeft has no
					// case, so it keeps clip 0 and the border offsets.
					if (!_isCropped)
					{
						this.ResetClip();
						bool vert		= (_scaledImage.Size.Height > size.Height);
						bool horz		= (_scaledImage.Size.Width > size.Width);

						switch (this._imageAlign)
						{
							case ContentAlignment.TopCenter:
								if (horz)
									this._clipX		= GetCenterX();
								else
									this._offsetX	= GetCenterX();

								this._clipY			= 0;
								break;
							case ContentAlignment.TopRight:
								if (horz)
									this._clipX		= GetRightX();
								else
									this._offsetX	= GetRightX();

								this._clipY			= 0;
								break;
							case ContentAlignment.MiddleLeft:
								this._clipX			= 0;
								if (vert)
									this._clipY		= GetMiddleY();
								else
									this._offsetY	= GetMiddleY();
								break;
							case ContentAlignment.MiddleCenter:
								if (horz)
									this._clipX		= GetCenterX();
								else
									this._offsetX	= GetCenterX();

								if (vert)
									this._clipY		= GetMiddleY();
								else
									this._offsetY	= GetMiddleY();
								break;
							case ContentAlignment.MiddleRight:
								if (horz)
									this._clipX		= GetRightX();
								else
									this._offsetX	= GetRightX();

								if (vert)
									this._clipY		= GetMiddleY();
								else
									this._offsetY	= GetMiddleY();
								break;
							case ContentAlignment.BottomLeft:
								this._clipX			= 0;
								if (vert)
									this._clipY		= GetBottomY();
								else
									this._offsetY	= GetBottomY();
								break;
							case ContentAlignment.BottomCenter:
								if (horz)
									this._clipX		= GetCenterX();
								else
									this._offsetX	= GetCenterX();

								if (vert)
									this._clipY		= GetBottomY();
								else
									this._offsetY	= GetBottomY();
								break;
							case ContentAlignment.BottomRight:
								if (horz)
									this._clipX		= GetRightX();
								else
									this._offsetX	= GetRightX();

								if (vert)
									this._clipY		= GetBottomY();
								else
									this._offsetY	= GetBottomY();
								break;
						}
					}
					else
					{
						// After a crop the clip holds source pixels, and multiplying by the new
						// factor turns them into scaled-copy pixels. Example: (300, 120) at 1.97
						// gives (591, 236). An origin beyond the copy's size falls back to 0.
						this._clipX					= Math.Max((int) (this._clipX * this.ZoomFactor), 0);
						this._clipY					= Math.Max((int) (this._clipY * this.ZoomFactor), 0);
						if (this._clipX > this._scaledImage.Size.Width)
							this._clipX				= 0;

						if (this._clipY > this._scaledImage.Size.Height)
							this._clipY				= 0;
					}
				}

				// resets highlights and resizes them to zoom percent
				this.RotateAndZoomHighlightRectangle();
				this.UpdateDisplay();

				// We put this here in case the control wasn't reset. 
				this._horizontalScrollbar.Value	= Math.Min(this._clipX, this._horizontalScrollbar.Maximum);
				// Each of these assignments raises ValueChanged, which copies the value back into
				// the clip and recomposes. Math.Min keeps the value within the scrollbar's range.
				this._verticalScrollbar.Value	= Math.Min(this._clipY, this._verticalScrollbar.Maximum);
			}
		}

		/// <summary>
		/// Resets the offset.
		/// </summary>
		private void ResetOffset()
		{
			int border			= this.BorderSize;
			this._offsetX		= border;
			this._offsetY		= border;
		}

		/// <summary>
		/// Resets the clip.
		/// </summary>
		private void ResetClip()
		{
			this._clipX			= 0;
			this._clipY			= 0;
		}

		/// <summary>
		/// Gets the x-coordinate for the center.
		/// </summary>
		/// <returns>The x-coordinate for the center.</returns>
		private int GetCenterX()
		{
			// Half the width difference, made positive. As a clip it centers an oversized copy; as
			// an offset it centers a smaller one. Example: copy 300 and drawing 413 give 56.
			return Math.Abs((_scaledImage.Size.Width - DrawingSize.Width) / 2);
		}

		/// <summary>
		/// Gets the right side x-coordinate.
		/// </summary>
		/// <returns>The right side x-coordinate.</returns>
		private int GetRightX()
		{
			// The full width difference, made positive: a clip that shows the right edge, or an
			// offset that pushes a narrower copy to the right.
			return Math.Abs(_scaledImage.Size.Width - DrawingSize.Width);
		}

		/// <summary>
		/// Gets the middle y-coordinate.
		/// </summary>
		/// <returns>The middle y-coordinate.</returns>
		private int GetMiddleY()
		{
			return Math.Abs((_scaledImage.Size.Height - DrawingSize.Height) / 2);
		}

		/// <summary>
		/// Gets the bottom y-coordinate.
		/// </summary>
		/// <returns>The bottom y-coordinate.</returns>
		private int GetBottomY()
		{
			return Math.Abs(_scaledImage.Size.Height - DrawingSize.Height);
		}

		/// <summary>
		/// Calculates the fit.
		/// </summary>
		private void CalculateFit()
		{
			Size		size	= this.DrawingSize;
			Size		isize;

			// Quarter turns swap the dimensions being fitted, because the copy is rotated after it
			// is resized.
			if (this._rotatePosition == 1 || this._rotatePosition == 3)
				isize		= new Size(_image.Size.Height, _image.Size.Width);
			else
				isize		= _image.Size;

			float fit		= 0;
			switch (this._imageFit)
			{
				case DisplayFit.Normal:
					fit		= 1;
					break;
				// Example: drawing area 413 x 197 and image 1000 x 500 give min(0.413, 0.394) =
				// 0.394, so the whole image fits.
				case DisplayFit.BestFit:
					float fitx=  ((float)size.Width / (float)isize.Width);
					float fity=  ((float)size.Height / (float)isize.Height);
					fit		= Math.Min(fitx, fity);
					break;
				// The ratio can exceed the cap: an image 100 pixels wide in 413 gives 4.13, which
				// ZoomFactor limits to _maxZoom.
				case DisplayFit.FitWidth:
					fit		= ((float)size.Width / (float)isize.Width);
					break;
				case DisplayFit.FitHeight:
					fit		= ( (float)size.Height / (float)isize.Height);
					break;
				// A factor of 0 tells ScaleImage to stretch to the drawing area.
				case DisplayFit.BestFitUsingOriginalSize:
					fit		= 0;
					break;
				// Custom keeps the factor set by Zoom or by a crop. A 0 left over from the
				// stretched fit becomes 0.1, which is 10%.
				case DisplayFit.Custom:
					if (this.ZoomFactor == 0)
						fit	= 0.1F;
					else
						fit	= this.ZoomFactor;
					break;
			}
			// Goes through the capping setter, which also flags a rebuild when the factor changed.
			this.ZoomFactor	= fit;
		}

		/// <summary>
		/// Force the image to update.
		/// </summary>
		private void UpdateDisplay()
		{
			// The order matters: the scrollbars and their maximums are settled before the visible
			// part is composed, and then the picture box repaints.
			this.InternalResize();
			this.ClipImage();
			_pictureBox.Refresh();
		}

		/// <summary>
		/// Resizes the image.
		/// </summary>
		private void InternalResize()
		{
			if (this._image != null && this._scaledImage != null)
			{
				Size size						= this.DrawingSize;

				// Maximum is the overflow in scaled pixels: a copy 600 wide in 413 scrolls from 0
				// to 187. On an axis with no overflow, the maximum is left as it was.
				if (size.Width < _scaledImage.Size.Width)
					_horizontalScrollbar.Maximum	= _scaledImage.Size.Width - size.Width;
				if (size.Height < _scaledImage.Size.Height)
					this._verticalScrollbar.Maximum	= _scaledImage.Size.Height - size.Height;

				if (!this._autoScroll)
				{
					this._verticalScrollbar.Visible = false;
					this._cornerLabel.Visible		= false;
					this._horizontalScrollbar.Visible = false;
					this._bottomPanel.Visible		= false;
				}
				else if (this._scaledImage != null)
				{
					bool vert						= (this._scaledImage.Size.Height > size.Height);
					bool horz						= (this._scaledImage.Size.Width > size.Width);

					this._verticalScrollbar.Visible	= vert;
					this._horizontalScrollbar.Visible= horz;
					this._bottomPanel.Visible		= horz;
					// The corner square fills the gap only when both scrollbars show.
					this._cornerLabel.Visible		= (vert && horz);

					// We reset the clip back as well so that when the image is moved or resized, we'll bring it back into focus.
					if (!vert)
						this._clipY		= 0;
					if (!horz)
						this._clipX		= 0;
				}
				// Measured again because showing or hiding a scrollbar can change the picture box
				// size through docking. The other scrollbar's margins are then added to each
				// maximum.
				size		= this.DrawingSize;
				if (size.Width < _scaledImage.Size.Width)
					_horizontalScrollbar.Maximum	= _scaledImage.Size.Width - size.Width + this._verticalScrollbar.Margin.Left + this._verticalScrollbar.Margin.Right;

				if (size.Height < _scaledImage.Size.Height)
					_verticalScrollbar.Maximum	= _scaledImage.Size.Height - size.Height + this._horizontalScrollbar.Margin.Top + this._horizontalScrollbar.Margin.Bottom;
			}
		}

		/// <summary>
		/// Clips the image by creating a new image instance and drawing the scaled image onto it.
		/// </summary>
		private void ClipImage()
		{
			if (this._image != null && this._scaledImage != null)
			{
				Size size				= this.DrawingSize;

				// Source rectangle in the scaled copy: the clip origin with the size of the
				// drawing area.
				Rectangle clipRect		= new Rectangle(this._clipX, this._clipY, size.Width, size.Height);
				// A fresh bitmap the size of the whole picture box, so the border bands are drawn
				// into it as well.
				Bitmap img				= new Bitmap(this._pictureBox.Size.Width, this._pictureBox.Size.Height);
				Graphics drawingTool	= Graphics.FromImage(img);

				if (this._fillBorder)
				{
					// Performance - to speed up the drawing process, we create a mask to fill the image with the specified color. 
					this._colorMatrix.Matrix00	= this._dockBorderColor.R / 255.0F;
					this._colorMatrix.Matrix11	= this._dockBorderColor.G / 255.0F;
					this._colorMatrix.Matrix22	= this._dockBorderColor.B / 255.0F;
					ImageAttributes ia		= new ImageAttributes();
					ia.SetColorMatrix(this._colorMatrix);

					Rectangle rect			= new Rectangle(this._offsetX, this._offsetY, size.Width, size.Height);

					// Same source region and destination origin as the plain draw below, so filled
					// and unfilled modes show the same pixels.
					drawingTool.DrawImage(this._scaledImage, rect, clipRect.X ,clipRect.Y, clipRect.Width, clipRect.Height, GraphicsUnit.Pixel, ia);
				}
				else
					drawingTool.DrawImage(this._scaledImage, this._offsetX, this._offsetY, clipRect, GraphicsUnit.Pixel);

				// Borders and then the highlight are drawn over the image, in that order.
				this.DrawBorder(drawingTool);
				this.DrawHighlights(drawingTool);
				drawingTool.Dispose();
				// The new composite is assigned before the old one is disposed, so the picture box
				// never holds a disposed image.
				Image oldImage			= this._pictureBox.Image as Image;
				this._pictureBox.Image	= img;
				if (oldImage != null)
					oldImage.Dispose();
			}
		}

		/// <summary>
		/// Reloads Color resources
		/// </summary>
		private void InternalLoadColors()
		{
			// Office 2003 gradient colors for the picture box and corner label backgrounds,
			// applied again on each theme change.
			this._cornerLabel.Appearance.BackColor	= Office2003Colors.QuickCustomizeGradientLight;
			this._cornerLabel.Appearance.BackColor2	= Office2003Colors.QuickCustomizeGradientDark;
			this._pictureBox.Appearance.BackColor	= Office2003Colors.QuickCustomizeGradientLight;
			this._pictureBox.Appearance.BackColor2	= Office2003Colors.QuickCustomizeGradientDark;
		}

		/// <summary>
		/// Draws a border inside of the image rectangle.
		/// </summary>
		/// <param name="g">The graphics object that the borders will be drawn on.</param>
		private void DrawBorder(Graphics g)
		{
			Rectangle rect		= new Rectangle(new Point(0, 0), this._pictureBox.Size);
			this.DrawBorder(g, this.BackColor, this.ImageBorderWidth + this.DockBorderWidth, ImageViewBorderStyle.Flat, rect);
			this.DrawBorder(g, this.ImageBorderColor, this.ImageBorderWidth, this.ImageBorderStyle, rect.X + this.DockBorderWidth, rect.Y + this.DockBorderWidth, rect.Width - (this.DockBorderWidth * 2), rect.Height - (this.DockBorderWidth * 2));
			this.DrawBorder(g, this.DockBorderColor, this.DockBorderWidth, this.DockBorderStyle, rect);
		}

		/// <summary>
		/// Draws a border inside of the specified rectangle.
		/// </summary>
		/// <param name="g">Graphics object to draw with.</param>
		/// <param name="borderColor">The color of the border.</param>
		/// <param name="borderWidth">The width of the border.</param>
		/// <param name="borderStyle">The style of the border.</param>
		/// <param name="rectX">x-coordinate of upper-left corner of rectangle.</param>
		/// <param name="rectY">y-coordinate of upper-left corner of rectangle.</param>
		/// <param name="rectWidth">Width of rectangle.</param>
		/// <param name="rectHeight">Height of rectangle.</param>
		private void DrawBorder(Graphics g, Color borderColor, int borderWidth, ImageViewBorderStyle borderStyle, int rectX, int rectY, int rectWidth, int rectHeight)
		{
			// This version is provided as a convenience
			Rectangle outerRect		= new Rectangle(rectX, rectY, rectWidth, rectHeight);
			// Overload that takes coordinates; it builds the rectangle and passes it to the
			// rectangle overload.
			this.DrawBorder(g, borderColor, borderWidth, borderStyle, outerRect);
		}

		/// <summary>
		/// Draws a border inside of the specified rectangle.
		/// </summary>
		/// <param name="g">Graphics object to draw with.</param>
		/// <param name="borderColor">The color of the border.</param>
		/// <param name="borderWidth">The width of the border.</param>
		/// <param name="borderStyle">The style of the border.</param>
		/// <param name="outerRect">The rectangle to draw within.</param> 
		private void DrawBorder(Graphics g, Color borderColor, int borderWidth, ImageViewBorderStyle borderStyle, Rectangle outerRect)
		{
			// Each style draws inside outerRect. Flat draws nested 1-pixel outlines. Flat3D draws
			// a raised bevel line with borderWidth - 1 flat lines inside it. RaisedFrame adds a
			// sunken bevel at the inner edge. Shadow draws one line inset by borderWidth - 1, with
			// fading rings spreading out to the outer edge.
			switch (borderStyle)
			{
				case ImageViewBorderStyle.Flat:
					this.DrawRectangle(g, borderColor, borderWidth, outerRect.X, outerRect.Y, outerRect.Width, outerRect.Height, true);
					break;
				case ImageViewBorderStyle.Flat3D:
					this.Draw3DRectangle(g, borderColor, outerRect.X, outerRect.Y, outerRect.Width, outerRect.Height, true);
					// With a width of 1 the count is 0, so only the bevel line shows.
					this.DrawRectangle(g, borderColor, borderWidth - 1, outerRect.X + 1, outerRect.Y + 1, outerRect.Width - 2, outerRect.Height - 2, true);
					break;
				case ImageViewBorderStyle.RaisedFrame:
					this.Draw3DRectangle(g, borderColor, outerRect.X, outerRect.Y, outerRect.Width, outerRect.Height, true);
					this.DrawRectangle(g, borderColor, borderWidth - 1, outerRect.X + 1, outerRect.Y + 1, outerRect.Width - 2, outerRect.Height - 2, true);
					this.Draw3DRectangle(g, borderColor, outerRect.X + borderWidth - 1, outerRect.Y + borderWidth - 1, outerRect.Width - ((borderWidth - 1) * 2), outerRect.Height - ((borderWidth - 1) * 2), false);
					break;
				case ImageViewBorderStyle.Shadow:
					this.DrawShadowedRectangle(g, borderColor, borderWidth, outerRect.X + borderWidth - 1, outerRect.Y + borderWidth - 1, outerRect.Width - ((borderWidth - 1) * 2), outerRect.Height - ((borderWidth - 1) * 2));
					break;
			}
		}

		/// <summary>
		/// Draws a rectangle with the specified paramaters.
		/// </summary>
		/// <param name="g">Graphics object to draw with.</param>
		/// <param name="color">The color of the border.</param>
		/// <param name="x">x-coordinate of upper-left corner of rectangle.</param>
		/// <param name="y">y-coordinate of upper-left corner of rectangle.</param>
		/// <param name="width">Width of rectangle.</param>
		/// <param name="height">Height of rectangle.</param>
		private void DrawRectangle(Graphics g, Color color, int x, int y, int width, int height)
		{
			Pen pen					= new Pen(color);
			// GDI+ outlines cover width + 1 pixels, so subtracting 1 keeps the line inside the
			// given bounds.
			g.DrawRectangle(pen, x, y, width - 1, height - 1);
			pen.Dispose();
		}

		/// <summary>
		/// Draws a rectangle by drawing multiple rectangles with a pen width of 1, and redrawing the rectangle multiple times based on the border width.
		/// </summary>
		/// <param name="g">Graphics object to draw with.</param>
		/// <param name="color">The color of the border.</param>
		/// <param name="penWidth">Width of pen.</param>
		/// <param name="x">x-coordinate of upper-left corner of rectangle.</param>
		/// <param name="y">y-coordinate of upper-left corner of rectangle.</param>
		/// <param name="width">Width of rectangle.</param>
		/// <param name="height">Height of rectangle.</param>
		/// <param name="isOuterEdge">Determines if border is drawn in or out.</param>
		private void DrawRectangle(Graphics g, Color color, int penWidth, int x, int y, int width, int height, bool isOuterEdge)
		{
			// Draws penWidth lines one pixel apart: inward from the given rectangle when
			// isOuterEdge is true, outward otherwise. A zero or negative width draws nothing.
			for (int i = 0; i < penWidth; ++i)
			{
				if (isOuterEdge)
					this.DrawRectangle(g, color, x + i, y + i, width - i * 2, height - i * 2);
				else
					this.DrawRectangle(g, color, x - i, y - i, width + i * 2, height + i * 2);				
			}
		}

		/// <summary>
		/// Draws a 3d rectangle with the specified paramaters.
		/// </summary>
		/// <param name="g">Graphics object to draw with.</param>
		/// <param name="baseColor">The base color to base the light and dark colors on.</param>
		/// <param name="x">x-coordinate of upper-left corner of rectangle.</param>
		/// <param name="y">y-coordinate of upper-left corner of rectangle.</param>
		/// <param name="width">Width of rectangle.</param>
		/// <param name="height">Height of rectangle.</param>
		/// <param name="raised">Determines whether the rectangle is raised or lowered.</param>
		private void Draw3DRectangle(Graphics g, Color baseColor, int x, int y, int width, int height, bool raised)
		{
			Pen topPen;
			Pen bottomPen;

			// Raised means light top and left edges with dark bottom and right edges; lowered
			// swaps them.
			if (raised)
			{
				topPen					= new Pen(ControlPaint.Light(baseColor));
				bottomPen				= new Pen(ControlPaint.Dark(baseColor));
			}
			else
			{
				topPen					= new Pen(ControlPaint.Dark(baseColor));
				bottomPen				= new Pen(ControlPaint.Light(baseColor));				
			}

			Rectangle rect				= new Rectangle(x, y, width - 1, height - 1);

			g.DrawLine(topPen, rect.Left, rect.Top, rect.Right, rect.Top);
			g.DrawLine(topPen, rect.Left, rect.Top, rect.Left, rect.Bottom);
			g.DrawLine(bottomPen, rect.Left, rect.Bottom, rect.Right, rect.Bottom);
			g.DrawLine(bottomPen, rect.Right, rect.Top, rect.Right, rect.Bottom);

			topPen.Dispose();
			bottomPen.Dispose();
		}

		/// <summary>
		/// Draws a shadowed rectangle with the specified paramaters.
		/// </summary>
		/// <param name="g">Graphics object to draw with.</param>
		/// <param name="baseColor">The base color to draw the rectangle.</param>
		/// <param name="penWidth">The width of the shadow.</param>
		/// <param name="x">x-coordinate of upper-left corner of rectangle.</param>
		/// <param name="y">y-coordinate of upper-left corner of rectangle.</param>
		/// <param name="width">Width of rectangle.</param>
		/// <param name="height">Height of rectangle.</param>
		private void DrawShadowedRectangle(Graphics g, Color baseColor, int penWidth, int x, int y, int width, int height)
		{
			this.DrawRectangle(g, baseColor, x, y, width, height);
			// A width of 1 draws only the base line, which also avoids the division by zero below.
			if (penWidth > 1)
			{
				Color lightColor		= ControlPaint.Light(baseColor);
				// Opacity drops by an equal step per ring. A width of 5 gives a step of 40 and
				// rings at alpha 215, 175, 135 and 95, each one pixel further out.
				int alpha				= 160 / (penWidth-1);

				for (int i = 1; i < penWidth; ++i)
					this.DrawRectangle(g, Color.FromArgb(255 - (alpha * i), lightColor), x - i, y - i, width + i * 2, height + i * 2);
			}
		}

		/// <summary>
		/// Rotates UserHighlights
		/// </summary>
		private void RotateAndZoomHighlightRectangle()
		{
			// Needs a scaled copy, which implies an image. Until then the derived rectangle keeps
			// its old value.
			if (this._scaledImage == null)
				return;

			// we do some math based on the rotation, then store the derived rotation
			int x	= this._originalHighlightRectangle.X; 
			int y	= this._originalHighlightRectangle.Y;
			int w	= this._originalHighlightRectangle.Width;
			int h	= this._originalHighlightRectangle.Height;

			// Alignment shifts the rectangle from the matching corner or edge of the unrotated
			// source; TopLeft has no case and keeps the given coordinates. Example: BottomRight on
			// a 1000 x 800 image moves (0, 0, 100, 50) to (900, 750).
			switch(this._highlightAlignment)
			{
				case ContentAlignment.TopCenter:
					x	+= (this._image.Width - w) / 2;
					break;
				case ContentAlignment.TopRight:
					x	+= (this._image.Width - w);
					break;
				case ContentAlignment.MiddleLeft:
					y	+= ((this._image.Height - h) / 2);
					break;
				case ContentAlignment.MiddleCenter:
					x	+= (this._image.Width - w) / 2;
					y	+= ((this._image.Height - h) / 2);
					break;
				case ContentAlignment.MiddleRight:
					x	+= (this._image.Width - w);
					y	+= ((this._image.Height - h) / 2);
					break;
				case ContentAlignment.BottomLeft:
					y	+= (this._image.Height - h);
					break;
				case ContentAlignment.BottomCenter:
					x	+= ((this._image.Width - w) / 2);
					y	+= (this._image.Height - h);
					break;
				case ContentAlignment.BottomRight:
					x	+= (this._image.Width - w);
					y	+= (this._image.Height - h);
					break;
			}

			// Maps the rectangle into the rotated image the same way the pixels move. A clockwise
			// turn sends (x, y) to (height - y - h, x) and swaps width and height, so the example
			// becomes (0, 900, 50, 100), at the bottom-left of the turned image.
			if (this._rotatePosition == 0)
			{                                                                                                   
				this._highlightRectangle	= new Rectangle(x, y, w, h);
			}
			else if (this._rotatePosition == 1)
			{
				this._highlightRectangle.X	= this._image.Height - (y + h);
				this._highlightRectangle.Y	= x;
				this._highlightRectangle.Width	= h;
				this._highlightRectangle.Height	= w;
			}
			else if (this._rotatePosition == 2)
			{
				// A half turn mirrors both axes.
				this._highlightRectangle.X	= this._image.Width - (x + w);
				this._highlightRectangle.Y	= this._image.Height - (y + h);
				this._highlightRectangle.Width	= w;
				this._highlightRectangle.Height	= h;
			}
			else if (this._rotatePosition == 3)
			{
				// A counterclockwise quarter turn sends (x, y) to (y, width - x - w).
				this._highlightRectangle.X	= y;
				this._highlightRectangle.Y	= this._image.Width - (x + w);
				this._highlightRectangle.Width	= h;
				this._highlightRectangle.Height	= w;
			}
			// Scaled last, truncating each value: at 0.5 the example gives (0, 450, 25, 50). With
			// the stretched fit's factor 0, every value becomes 0 and DrawHighlights skips the
			// empty rectangle.
			this._highlightRectangle.X		= (int) (this._highlightRectangle.X * this.ZoomFactor);
			this._highlightRectangle.Y		= (int) (this._highlightRectangle.Y * this.ZoomFactor);
			this._highlightRectangle.Width	= (int) (this._highlightRectangle.Width * this.ZoomFactor);
			this._highlightRectangle.Height	= (int) (this._highlightRectangle.Height * this.ZoomFactor);
		}

		/// <summary>
		/// Redraws the visible part of the highlight over the composite, tinting those pixels of
		/// the scaled copy with HighlightColor through the shared color matrix.
		/// </summary>
		private void DrawHighlights(Graphics g)
		{
			if (!_showHighlights)
				return;

			if (this._highlightRectangle.IsEmpty)
				return;

			int x						= this._highlightRectangle.X;
			int y						= this._highlightRectangle.Y;
			int width					= this._highlightRectangle.Width;
			int height					= this._highlightRectangle.Height;

			// check to see if highlight is invisible because we are zoomed in
			// eg zoom pos.x > highlight.right
			if (this._clipX > x + width || this._clipX + this._scaledImage.Width < x ||
				this._clipY > y + height || this._clipY + this._scaledImage.Height < y)
				return;

			int border					= this.BorderSize;
			Size size					= this.DrawingSize;

			Rectangle imageRect			= new Rectangle();
			imageRect.X					= this._clipX;
			imageRect.Y					= this._clipY;
			imageRect.Width				= size.Width;
			imageRect.Height			= size.Height;

			// Clips the highlight to the visible window (clip origin plus drawing size) on each
			// axis. Example: clip x 100 with highlight x 50 and width 100 gives x 100 and width
			// 50.
			Rectangle overlapRect		= new Rectangle();

			// find the spots where imagerect overlaps with highlight rectangle
			if (x < imageRect.X)
			{
				overlapRect.X			= imageRect.X;
				overlapRect.Width		= width - (imageRect.X - x);
			}
			else 
			{
				overlapRect.X			= x;
				if (x + width < imageRect.X + imageRect.Width)
					overlapRect.Width	= width;
				else
					overlapRect.Width	= imageRect.X + imageRect.Width - x;
			}

			if (y < imageRect.Y)
			{
				overlapRect.Y			= imageRect.Y;
				overlapRect.Height		= height - (imageRect.Y - y);
			}
			else
			{
				overlapRect.Y			= y;
				if (y + height < imageRect.Y + imageRect.Height)
					overlapRect.Height	= height;
				else
					overlapRect.Height	= imageRect.Y + imageRect.Height - y;
			}

			bool vert					= (this._scaledImage.Size.Height > size.Height);
			bool horz					= (this._scaledImage.Size.Width > size.Width);

			Rectangle drawRect			= new Rectangle();
			// Turns the overlap into picture box coordinates: subtract the clip, then add the
			// border on an overflowing axis or the alignment offset on an axis that fits.
			drawRect.X					= overlapRect.X - this._clipX;

			if (horz)
				drawRect.X				+= border;
			else
				drawRect.X				+= this._offsetX;

			drawRect.Y					= overlapRect.Y - this._clipY;

			if (vert)
				drawRect.Y				+= border;
			else
				drawRect.Y				+= this._offsetY;

			drawRect.Width				= overlapRect.Width;
			drawRect.Height				= overlapRect.Height;

			// Performance - to speed up the drawing process, we create a mask to fill the image with the specified color. 
			this._colorMatrix.Matrix00	= _highlightColor.R / 255.0F;
			this._colorMatrix.Matrix11	= _highlightColor.G / 255.0F;
			this._colorMatrix.Matrix22	= _highlightColor.B / 255.0F;
			ImageAttributes ia			= new ImageAttributes();
			ia.SetColorMatrix(this._colorMatrix);

			// Yellow (255, 255, 0) keeps red and green and drops blue, so the region looks tinted.
			// The source and destination sizes match, so nothing is stretched.
			g.DrawImage(this._scaledImage, drawRect, overlapRect.X ,overlapRect.Y, overlapRect.Width, overlapRect.Height, GraphicsUnit.Pixel, ia);
		}

		#endregion
		#region Overriden Methods
		/// <summary>
		/// Occurs when the control is resized.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			// Every resize rebuilds, so fit modes follow the control's size and the clip realigns
			// unless a crop is active.
			this.ScaleImage();
		}

		/// <summary>
		/// Treats the left, up, right, and down keys as input keys for this control.
		/// </summary>
		/// <param name="keyData">The keys pressed.</param>
		/// <returns></returns>
		protected override bool IsInputKey(Keys keyData)
		{
			// Arrow keys are reported as input keys, so they reach key events instead of moving
			// focus to another control.
			switch (keyData)
			{
				case Keys.Left:
				case Keys.Right:
				case Keys.Up:
				case Keys.Down:
					return true;
			}
			return base.IsInputKey (keyData);
		}
		#endregion

		#region Event Handlers

		/// <summary>
		/// Theme-change handler subscribed in the constructor and removed in Dispose.
		/// </summary>
		private void LoadColors(object sender, EventArgs e)
		{
			InternalLoadColors();
		}
		private void _verticalScrollbar_ValueChanged(object sender, System.EventArgs e)
		{
			// The scrollbar value is the clip origin. It is floored at 0 and the view is
			// recomposed at once.
			this._clipY			= Math.Max(this._verticalScrollbar.Value, 0);
			this.ClipImage();
		}

		private void _horizontalScrollbar_ValueChanged(object sender, System.EventArgs e)
		{
			this._clipX			= Math.Max(this._horizontalScrollbar.Value, 0);
			this.ClipImage();
		}

		private void _verticalScrollbar_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
		{
			// Only repaints; the clip itself changes in the ValueChanged handler.
			this._pictureBox.Refresh();
		}

		private void _horizontalScrollbar_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
		{
			this._pictureBox.Refresh();
		}

		private void _pictureBox_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Crop and pan are checked separately, so assigning both to one button would start
			// both.
			if (this.AllowCropping && e.Button == this._croppingButton)
			{
				this._isDrawingCroppingRectangle	= true;
				this._cropPen						= new Pen(this._cropColor);
				this._cropPen.DashStyle				= this._cropDashStyle;
				this._cropX							= e.X;
				this._cropY							= e.Y;
			}

			if (e.Button == this._panningButton)
			{
				this._isPanning						= true;
				this._pictureBox.Cursor				= this._panningCursor;
				this._panningX						= e.X;
				this._panningY						= e.Y;
			}
		}

		private void _pictureBox_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (this._isDrawingCroppingRectangle && e.Button == this._croppingButton)
			{
				// Refresh repaints first, which erases the previous rubber band before the new one
				// is drawn straight onto the picture box surface.
				this._pictureBox.Refresh();

				// Width and height go negative when dragging up or left, and MouseUp completes a
				// crop only when both are positive.
				this._cropWidth						= e.X - this._cropX;
				this._cropHeight					= e.Y - this._cropY;

				using (Graphics cropGraphics = this._pictureBox.CreateGraphics())
					cropGraphics.DrawRectangle(this._cropPen, this._cropX, this._cropY, this._cropWidth, this._cropHeight);
			}

			if (this._isPanning && e.Button == this._panningButton)
			{
				Size size							= this.DrawingSize;
				// Panning depends on overflow, not on scrollbar visibility, so it works with
				// ImageAutoScroll off.
				bool vert							= (this._scaledImage.Size.Height > size.Height);
				bool horz							= (this._scaledImage.Size.Width > size.Width);

				if (horz)
				{
					// Moving the mouse 10 pixels right lowers the value by 10, so the image
					// follows the cursor. The value is clamped to 0..Maximum, and ValueChanged
					// moves the clip.
					int newValue					= _horizontalScrollbar.Value + (this._panningX - e.X);
					_horizontalScrollbar.Value		= Math.Min(Math.Max(newValue,0), _horizontalScrollbar.Maximum);
				}

				if (vert)
				{
					int newValue					= _verticalScrollbar.Value + (this._panningY - e.Y);
					_verticalScrollbar.Value		= Math.Min(Math.Max(newValue,0), this._verticalScrollbar.Maximum);
				}
				this._panningX						= e.X;
				this._panningY						= e.Y;

				this._horizontalScrollbar.Refresh();
				this._verticalScrollbar.Refresh();
				this._pictureBox.Refresh();
			}
		}

		private void _pictureBox_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// A crop completes only for a drag down and to the right with a positive size.
			if (this._isDrawingCroppingRectangle && e.Button == this._croppingButton && this._cropWidth > 0 && this._cropHeight > 0) 
			{
				this._isDrawingCroppingRectangle	= false;
				this._isCropped						= true;
				float zoomX							= this.ZoomFactor;
				float zoomY							= this.ZoomFactor;
				// A zero zoom means the image is stretched, so the scale is taken per axis from the scaled image.
				if (zoomX == 0)
				{
					bool turned						= (this._rotatePosition == 1 || this._rotatePosition == 3);
					zoomX							= (float)this._scaledImage.Width / (turned ? this._image.Height : this._image.Width);
					zoomY							= (float)this._scaledImage.Height / (turned ? this._image.Width : this._image.Height);
				}
				// Converts the drag start to source pixels: at zoom 0.5 with clip (100, 40) and a
				// start at (50, 20), the origin becomes (300, 120). ScaleImage later multiplies it
				// by the new factor.
				this._clipX							= (int) ((this._clipX + this._cropX) / zoomX);
				this._clipY							= (int) ((this._clipY + this._cropY) / zoomY);

				Size size							= this.DrawingSize;

				// The new factor makes the dragged box fill the drawing area along its tighter
				// axis. A 100 x 50 box in 413 x 197 gives min(4.13, 3.94) = 3.94, times 0.5 =
				// 1.97; it is floored at 0.1 and capped by ZoomFactor.
				float widthFactor					= (float)size.Width / this._cropWidth;
				float heightFactor					= (float)size.Height / this._cropHeight;
				float crop							= System.Math.Min(widthFactor, heightFactor);
				this.ZoomFactor						= Math.Max(crop * Math.Min(zoomX, zoomY), 0.1F);

				// Switching to Custom rebuilds through the ImageFit setter; if Custom is already
				// set, ScaleImage is called directly. When the factor did not change, the box is
				// only repainted.
				if (this._requiresScaling)
				{
					if (this.ImageFit != DisplayFit.Custom)
						this.ImageFit				= DisplayFit.Custom;
					else
						this.ScaleImage();
				}
				else
					_pictureBox.Refresh();
			}

			if (this._isPanning && e.Button == this._panningButton)
			{
				// Ends the pan and restores the default cursor.
				this._isPanning						= false;
				this._pictureBox.Cursor				= System.Windows.Forms.Cursors.Default;
				this._pictureBox.Refresh();
			}
		}
		#endregion
	}
}
