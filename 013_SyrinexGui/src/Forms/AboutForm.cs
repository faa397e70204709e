using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Collections;

namespace Syrinex.Gui.Forms
{
	/// <summary>
	/// Displays about dialog
	/// </summary>
	public class AboutForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Number of pixels for the default window extender.
		/// </summary>
		public const int DEFAULT_DETAILS_HEIGHT = 200;

		/// <summary>
		/// Number of pixels for the default button margin.
		/// </summary>
		public const int DEFAULT_BUTTON_MARGIN  = 5;

		/// <summary>
		/// Read-only text area placed right below the image; its height is zero while details are
		/// hidden.
		/// </summary>
		private System.Windows.Forms.RichTextBox _detailsBox;
		/// <summary>
		/// When true, AdjustSize adds DetailsWindowHeight to the form; it starts false, so the
		/// dialog opens showing only the image.
		/// </summary>
		private bool         _showDetails;
		private System.Windows.Forms.Button _detailsButton;
		private System.Windows.Forms.PictureBox _pictureBox;
		/// <summary>
		/// Type whose containing assembly LoadData describes.
		/// </summary>
		private System.Type         _aboutType;
		private int          _detailsWindowHeight;
		private ButtonLocation _buttonLocation;
		private int          _buttonMargin;
		private string       _company;
		private string       _copyright;
		private string       _productName;
		private string       _majorVersion;
		private string       _minorVersion;
		private string       _buildVersion;
		private string       _revisionVersion;
		private string       _location;
		/// <summary>
		/// Entries are the name, three spaces and the version in parentheses, kept sorted;
		/// BuildAboutText casts each entry to string.
		/// </summary>
		private ArrayList    _references;
		private string       _version;
		/// <summary>
		/// Text for the details box, built by BuildAboutText; the AboutText setter never stores
		/// null.
		/// </summary>
		private string       _aboutText;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="type">Type representing the about form client.</param>
		/// <param name="image">Image displayed in the client.</param>
		public AboutForm(Type type, Image image)
		{
			// Must run first, because the lines below and LoadData write into the controls it
			// creates.
			InitializeComponent();

			_buttonMargin        = DEFAULT_BUTTON_MARGIN;
			_detailsWindowHeight = DEFAULT_DETAILS_HEIGHT;
			_aboutType           = type;
			// Fills the metadata properties and _aboutText. As a virtual call from the
			// constructor, a derived override runs before the derived constructor body.
			LoadData();

			// BuildAboutText only writes the field, so the box is filled here.
			_detailsBox.Text = _aboutText;
			_detailsBox.SelectionLength = 0;
			_detailsBox.ForeColor = this.ForeColor;
			_detailsBox.BackColor = this.BackColor;

			// Set last, because the setter calls AdjustSize, which needs the margin and details
			// height assigned above; a null image leaves the designer layout as it is.
			Image = image;
		}

		/// <summary>
		/// Gets or sets the about text displayed in the details box.
		/// </summary>
		public string AboutText
		{
			get { return _aboutText; }

			set
			{
				// Null becomes an empty string. The box is refreshed right away, which
				// BuildAboutText alone does not do.
				if (value != null)
				{
					_aboutText = value;
				}
				else
				{
					_aboutText = String.Empty;
				}

				_detailsBox.Text = _aboutText;
			}
		}

		/// <summary>
		/// Gets or sets the assembly location.
		/// </summary>
		public string AssemblyLocation
		{
			get { return _location; }
			set { _location = value; }
		}

		/// <summary>
		/// Gets or sets the assembly name.
		/// </summary>
		public string AssemblyName
		{
			get { return _productName; }
			set { _productName = value; }
		}

		/// <summary>
		/// Gets or sets the build version.
		/// </summary>
		public string BuildVersion
		{
			get { return _buildVersion; }
			set { _buildVersion = value; }
		}

		/// <summary>
		/// Gets or sets the button margin.
		/// </summary>
		public int ButtonMargin
		{
			get { return _buttonMargin; }

			set
			{
				_buttonMargin = value;
				AdjustSize();
			}
		}

		/// <summary>
		/// Gets or sets the company.
		/// </summary>
		public string Company
		{
			get { return _company; }
			set { _company = value; }
		}

		/// <summary>
		/// Gets or sets the copyright.
		/// </summary>
		public string Copyright
		{
			get { return _copyright; }
			set { _copyright = value; }
		}

		/// <summary>
		///Gets or sets the details button location.
		/// </summary>
		public ButtonLocation DetailsButtonLocation
		{
			get { return _buttonLocation; }

			set
			{
				_buttonLocation = value;
				AdjustSize();
			}
		}

		/// <summary>
		/// Gets or sets the details window height.
		/// </summary>
		public int DetailsWindowHeight
		{
			get { return _detailsWindowHeight; }

			set
			{
				_detailsWindowHeight = value;
				AdjustSize();
			}
		}

		/// <summary>
		/// Gets or sets the image.
		/// </summary>
		public Image Image
		{
			get { return _pictureBox.Image; }

			set
			{
				_pictureBox.Image = value;
				AdjustSize();
			}
		}

		/// <summary>
		/// Gets or sets the major version.
		/// </summary>
		public string MajorVersion
		{
			get { return _majorVersion; }
			set { _majorVersion = value; }
		}

		/// <summary>
		/// Gets or sets the minor version.
		/// </summary>
		public string MinorVersion
		{
			get { return _minorVersion; }
			set { _minorVersion = value; }
		}

		/// <summary>
		/// Gets the references.
		/// </summary>
		public ArrayList  References
		{
			get { return _references; }
		}

		/// <summary>
		/// Gets or sets the revision version.
		/// </summary>
		public string RevisionVersion
		{
			get { return _revisionVersion; }
			set { _revisionVersion = value; }
		}

		/// <summary>
		/// Gets or sets indicator specifying whether to show details.
		/// </summary>
		public bool ShowDetails
		{
			get { return _showDetails; }

			set
			{
				_showDetails = value;

				// The label names what the next click will do.
				if (_showDetails)
				{
					_detailsButton.Text = "Hide Details";
				}
				else
				{
					_detailsButton.Text = "Show Details";
				}

				AdjustSize();
			}
		}

		/// <summary>
		/// Gets or sets the version.
		/// </summary>
		public string Version
		{
			get { return _version; }
			set { _version = value; }
		}

		/// <summary>
		/// Coordinates come from the picture box size but are used as form coordinates, which works
		/// because the picture box is docked at the top at (0,0). Example with a 514x180 image, an
		/// 80x20 button and margin 5: xRight = 514 - 85 = 429 and yLower = 180 - 25 = 155, so
		/// LowerRight puts the button at (429, 155).
		/// </summary>
		private void AdjustButtonLocation()
		{
			int yUpper = ButtonMargin;
			int xLower = ButtonMargin;

			int xRight = _pictureBox.Width - (_detailsButton.Width + ButtonMargin);
			int yLower = _pictureBox.Height - (_detailsButton.Height + ButtonMargin);

			// A value matching no case leaves the button's position and visibility unchanged.
			switch (DetailsButtonLocation)
			{
				case ButtonLocation.None:
					_detailsButton.Visible = false;
					break;

				case ButtonLocation.LowerLeft:
					_detailsButton.Location = new Point(xLower, yLower);
					_detailsButton.Visible = true;
					break;

				case ButtonLocation.LowerRight:
					_detailsButton.Location = new Point(xRight, yLower);
					_detailsButton.Visible = true;
					break;

				case ButtonLocation.UpperLeft:
					_detailsButton.Location = new Point(xLower, yUpper);
					_detailsButton.Visible = true;
					break;

				case ButtonLocation.UpperRight:
					_detailsButton.Location = new Point(xRight, yUpper);
					_detailsButton.Visible = true;
					break;
			}
		}

		/// <summary>
		/// Does nothing until an image is set, so earlier setter calls only take effect once Image
		/// is assigned. Example: a 514x180 image, details height 200 and ShowDetails true give a
		/// client area of 514x180 that then grows to 380 high, so the details box gets 380 - 180 =
		/// 200; with details hidden it gets 0.
		/// </summary>
		private void AdjustSize()
		{
			if (Image == null)
			{
				return;
			}

			_detailsBox.Top   = Image.Height;
			_pictureBox.Size  = Image.Size;

			this.SetClientSizeCore(Image.Width, Image.Height);

			if (_showDetails)
			{
				// Height is the outer height; with a fixed border, adding n to it adds n to the
				// client height read below.
				this.Height += DetailsWindowHeight;
			}

			_detailsBox.Height = ClientSize.Height - Image.Size.Height;

			AdjustButtonLocation();
		}

		/// <summary>
		/// Builds the about text displayed in the details box.
		/// </summary>
		public virtual void BuildAboutText()
		{
			_aboutText = "\n";

			if ((Copyright != null) &&
				(Copyright != String.Empty))
			{
				_aboutText += Copyright + "\n";
			}

			if ((Company != null) &&
				(Company != String.Empty))
			{
				_aboutText += Company + "\n\n";
			}

			_aboutText += "Product: "  + AssemblyName     + "\n";
			_aboutText += "Version: (" + Version + ")\n";
			_aboutText += "   Major: " + MajorVersion;
			_aboutText += "      Minor: " + MinorVersion;
			_aboutText += "      Build: " + BuildVersion;
			_aboutText += "      Revision: " + RevisionVersion + "\n";
			_aboutText += "Location: " + AssemblyLocation + "\n";
			_aboutText += "\nReferences:\n";

			foreach (string item in References)
			{
				_aboutText += "   " + item + "\n";
			}
		}

		/// <summary>
		/// Loads assembly data.
		/// </summary>
		protected virtual void LoadData()
		{
			Assembly assembly           = Assembly.GetAssembly(_aboutType);
			AssemblyName assemblyInfo   = assembly.GetName();

			// Only attributes declared on the assembly itself are read (inherit false); if several
			// match, the loops keep the last one.
			object[] copyrightAttributes= assembly.GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
			object[] companyAttributes	= assembly.GetCustomAttributes(typeof(AssemblyCompanyAttribute),   false);

			foreach (object item in copyrightAttributes)
			{
				if (item is AssemblyCopyrightAttribute)
				{
					Copyright = ((AssemblyCopyrightAttribute)item).Copyright;
				}
			}

			foreach (object item in companyAttributes)
			{
				if (item is AssemblyCompanyAttribute)
				{
					Company = ((AssemblyCompanyAttribute)item).Company;
				}
			}

			AssemblyName = assemblyInfo.Name;

			Version version = assemblyInfo.Version;
			Version          = version.ToString();
			MajorVersion     = "" + version.Major;
			MinorVersion     = "" + version.Minor;
			BuildVersion     = "" + version.Build;
			RevisionVersion  = "" + version.Revision;
			AssemblyLocation = assembly.Location;

			// load referenced assemblies
			AssemblyName[] assemblyNames = assembly.GetReferencedAssemblies();
			// A fresh list on each call, so reloading does not duplicate entries.
			_references = new ArrayList();

			for (int idx = 0; idx < assemblyNames.Length; ++idx)
			{
				_references.Add(assemblyNames[idx].Name + "   (" + assemblyNames[idx].Version + ")");
			}

			// sort lexicoagraphically
			_references.Sort();

			// Must come after the properties and _references are filled, since the text reads
			// them.
			BuildAboutText();
		}

		/// <summary>
		/// See <see cref="Control.OnForeColorChanged"/>
		/// </summary>
		/// <exclude/>
		protected override void OnForeColorChanged(EventArgs e)
		{
			base.OnForeColorChanged(e);

			// Keeps the details box in step with the form colors; without this it would keep its
			// designer colors.
			_detailsBox.ForeColor = ForeColor;
		}

		/// <summary>
		/// See <see cref="Control.OnBackColorChanged"/>
		/// </summary>
		/// <exclude/>
		protected override void OnBackColorChanged(EventArgs e)
		{
			base.OnBackColorChanged(e);

			_detailsBox.BackColor = BackColor;
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Designer layout: the picture box is docked to the top at (0,0), the details box is
		/// anchored on all sides so it stretches with the form, and the button is added to Controls
		/// first so it is drawn above the picture box.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AboutForm));
			this._pictureBox = new System.Windows.Forms.PictureBox();
			this._detailsBox = new System.Windows.Forms.RichTextBox();
			this._detailsButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// _pictureBox
			// 
			this._pictureBox.BackColor = System.Drawing.Color.White;
			this._pictureBox.Dock = System.Windows.Forms.DockStyle.Top;
			this._pictureBox.ForeColor = System.Drawing.Color.Blue;
			this._pictureBox.Location = new System.Drawing.Point(0, 0);
			this._pictureBox.Name = "_pictureBox";
			this._pictureBox.Size = new System.Drawing.Size(514, 180);
			this._pictureBox.TabIndex = 0;
			this._pictureBox.TabStop = false;
			// 
			// _detailsBox
			// 
			this._detailsBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._detailsBox.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this._detailsBox.Font = new System.Drawing.Font("Garamond", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._detailsBox.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
			this._detailsBox.Location = new System.Drawing.Point(0, 180);
			this._detailsBox.Name = "_detailsBox";
			this._detailsBox.ReadOnly = true;
			this._detailsBox.ShowSelectionMargin = true;
			this._detailsBox.Size = new System.Drawing.Size(516, 62);
			this._detailsBox.TabIndex = 1;
			this._detailsBox.Text = "Text";
			// 
			// _detailsButton
			// 
			this._detailsButton.BackColor = System.Drawing.Color.Transparent;
			this._detailsButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._detailsButton.Location = new System.Drawing.Point(8, 8);
			this._detailsButton.Name = "_detailsButton";
			this._detailsButton.Size = new System.Drawing.Size(80, 20);
			this._detailsButton.TabIndex = 2;
			this._detailsButton.Text = "Show Details";
			this._detailsButton.Click += new System.EventHandler(this._detailsButton_Click);
			// 
			// AboutForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(514, 240);
			this.Controls.Add(this._detailsButton);
			this.Controls.Add(this._detailsBox);
			this.Controls.Add(this._pictureBox);
			this.ForeColor = System.Drawing.Color.Navy;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "About";
			this.ResumeLayout(false);

		}
		#endregion

		private void _detailsButton_Click(object sender, System.EventArgs e)
		{
			// The setter updates the label and resizes the form.
			ShowDetails = !ShowDetails;
		}
	}
}
