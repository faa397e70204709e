using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WELSAVO.AmountRecognition;
using Syrinex.Direct.Branch.Properties;
using Syrinex.Direct.Gui.Controls;
using Syrinex.Direct.Gui.Forms;

namespace Syrinex.Direct.Branch
{

	public class CaptureFormDisplayProperties : INotifyPropertyChanged
	{
		#region Private fields and variables
		/// <summary>
		/// Position starts at int.MinValue rather than 0, so an unset position stays
		/// distinguishable from a real left or top of 0.
		/// </summary>
		private int _x = int.MinValue;
		private int _y = int.MinValue;
		/// <summary>
		/// Default size is 800 by 600 until a caller sets Width and Height.
		/// </summary>
		private int _width = 800;
		private int _height = 600;
		private bool _showRejectRepairAtCapture;
		private int _parentHwnd;
		private bool _showCaptureDialogInTaskbar;
		private bool _useCurrencyFormatting = true;
		private bool _assumeDecimalOnAmountEdit = true;
		private ButtonPosition _centerFormButtons = ButtonPosition.Middle;
		private ParentWindowHandle _parentHandle;
		private bool _showMinimizeMaxamize = true;
		private bool _showControlBox = true;
		private bool _allowImageControlAutoHide = true;
		private bool _allowResizeCaptureForm = true;
		private bool _rightJustifyAmount;
		private int _itemFilterDropDownWidth = 120;

		public Syrinex.Direct.Gui.Forms.VirtualItemForm.ItemPlacement DefaultVirtualItemLocation { set; get; }
		private bool _useNumPadPlusMinusAsTab;
		private bool _initialStateAsMaximized;

		#endregion

		#region Constructors
		/// <summary>
		/// Defaults are no reject repair, not shown in the taskbar, and parent handle 0, which
		/// means no parent, so GetHandle throws until ParentHwnd is set.
		/// </summary>
		public CaptureFormDisplayProperties() : this(false, false, 0)
		{
		}

		public CaptureFormDisplayProperties(bool showRejectRepairAtCapture, bool showCaptureDialogInTaskbar, int parentHwnd)
		{
			ShowCaptureDialogInTaskbar = showCaptureDialogInTaskbar;
			ShowRejectRepairAtCapture = showRejectRepairAtCapture;
			// ShowItemFilter is an auto-property that would otherwise start false; both
			// constructors pass through here, so it always starts true.
			ShowItemFilter = true;

			_parentHwnd = parentHwnd;
			try
			{
				// Enum.Parse throws on a null, empty or unknown name, and the catch falls back to
				// ImageFormat.Default. The match is case-sensitive, and a numeric string is
				// accepted even when no member has that value.
				DefaultImageFormat = (ImageFormat) Enum.Parse(typeof(ImageFormat), Settings.Default.DefaultImageFormat);
			}
			catch (Exception)
			{
				DefaultImageFormat = ImageFormat.Default;
			}
		}

		#endregion

		#region Public properties
		/// <summary>
		/// If true, the reject repair button is available at capture
		/// </summary>
		public bool ShowRejectRepairAtCapture
		{
			get
			{
				return _showRejectRepairAtCapture;
			}
			set
			{
				_showRejectRepairAtCapture = value;
			}
		}

		/// <summary>
		/// When true, the captureform can be minimized in the taskbar
		/// </summary>
		public bool ShowCaptureDialogInTaskbar
		{
			get
			{
				return _showCaptureDialogInTaskbar;
			}
			set
			{
				_showCaptureDialogInTaskbar = value;
			}
		}

		/// <summary>
		/// The win32 window handle of the parent for any popup form
		/// </summary>
		public int ParentHwnd
		{
			get
			{
				return _parentHwnd;
			}
			// Setting 0 clears the parent, so HasParentWindow then returns false.
			set
			{
				_parentHwnd = value;
			}
		}

		public bool RightJustifyAmount
		{
			get
			{
				return _rightJustifyAmount;
			}
			set
			{
				_rightJustifyAmount = value;
			}
		}

		/// <summary>
		/// The LEFT/TOP position of the captureform
		/// </summary>
		public int XPosition
		{
			get
			{
				return _x;
			}
			set
			{
				_x = value;
			}
		}

		public int YPosition
		{
			get
			{
				return _y;
			}
			set
			{
				_y = value;
			}
		}

		public int Width
		{
			get
			{
				return _width;
			}
			set
			{
				_width = value;
			}
		}

		public int Height
		{
			get
			{
				return _height;
			}
			set
			{
				_height = value;
			}
		}

		/// <summary>
		/// Format amount entry as currency e.g. 1000 -> $1,000.00
		/// </summary>
		public bool UseCurrencyFormatting
		{
			get
			{
				return _useCurrencyFormatting;
			}
			set
			{
				_useCurrencyFormatting = value;
			}
		}

		/// <summary>
		/// If true, automatically assume the decimal point for all whole dollar amounts, such as
		/// 100 -> 100.00
		/// </summary>
		public bool AssumeDecimalOnAmountEdit
		{
			get
			{
				return _assumeDecimalOnAmountEdit;
			}
			set
			{
				_assumeDecimalOnAmountEdit = value;
			}
		}

		/// <summary>
		/// Move buttons to the left or right or leave in the center
		/// </summary>
		public ButtonPosition CaptureFormButtonLocation
		{
			get
			{
				return _centerFormButtons;
			}
			set
			{
				_centerFormButtons = value;
			}
		}

		/// <summary>
		/// Returns true if a parent window handle is set
		/// </summary>
		/// <returns></returns>
		public bool HasParentWindow()
		{
			// 0 is the only value treated as no parent; any other number counts as set.
			return _parentHwnd != 0;
		}

		/// <summary>
		/// Allow the virtual amount key pad to use the + and - keys as a TAB
		/// </summary>
		public bool UseNumPadPlusMinusAsTab
		{
			get
			{
				return _useNumPadPlusMinusAsTab;
			}
			set
			{
				_useNumPadPlusMinusAsTab = value;
			}
		}

		/// <summary>
		/// Whether to show the maximize and minimize window buttons
		/// </summary>
		public bool ShowMinimizeMaxamize
		{
			get
			{
				return _showMinimizeMaxamize;
			}
			set
			{
				_showMinimizeMaxamize = value;
			}
		}

		/// <summary>
		/// Use a MS Windows control box 
		/// </summary>
		public bool ShowControlBox
		{
			get
			{
				return _showControlBox;
			}
			set
			{
				_showControlBox = value;
			}
		}
		/// <summary>
		/// Indicates whether the capture form starts in maximized state
		/// </summary>
		public bool InitialStateAsMaximized
		{
			get
			{
				return _initialStateAsMaximized;
			}
			set
			{
				_initialStateAsMaximized = value;
			}
		}

		/// <summary>
		/// Allow the image control to hide the control when the cursor mouse leaves
		/// </summary>
		public bool AllowImageControlAutoHide
		{
			get
			{
				return _allowImageControlAutoHide;
			}
			set
			{
				_allowImageControlAutoHide = value;
			}
		}

		/// <summary>
		/// Enable the user to resize the capture form
		/// </summary>
		public bool AllowResizeCaptureForm
		{
			get
			{
				return _allowResizeCaptureForm;
			}
			set
			{
				_allowResizeCaptureForm = value;
			}
		}

		/// <summary>
		/// Icon for the capture form
		/// </summary>
		public Icon FormIcon { set; get; }
		
		/// <summary>
		/// Title for the capture form
		/// </summary>
		public string FormTitle { set; get; }

		/// <summary>
		/// Stored as given with no range check; defaults to 120.
		/// </summary>
		public int ItemFilterDropDownWidth
		{
			get
			{
				return _itemFilterDropDownWidth;
			}
			set
			{
				_itemFilterDropDownWidth = value;
			}
		}
		/// <summary>
		/// Whether or not the item filter box will be shown
		/// </summary>
		public bool ShowItemFilter { set; get; }

		/// <summary>
		/// Gets or sets the default image format.
		/// </summary>
		/// <value>The default image format.</value>
		public ImageFormat DefaultImageFormat { get; set; }
		#endregion

		/// <summary>
		/// Use this handle to set a window as parent to a popup form
		/// </summary>
		/// <returns></returns>
		public IWin32Window GetHandle()
		{
			// Fails here instead of returning a wrapper around handle 0.
			if (ParentHwnd == 0)
			{
				throw new ApplicationException("Parent Handle not set");
			}
			// The wrapper is cached and replaced only when none exists yet or
			// ParentWindowHandle.Equals reports it no longer matches ParentHwnd, so a changed
			// handle is picked up on the next call.
			if (_parentHandle == null || !_parentHandle.Equals(ParentHwnd))
			{
				_parentHandle = new ParentWindowHandle(ParentHwnd);
			}
			return _parentHandle;
		}

		private void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#region Implementation of INotifyPropertyChanged

		public event PropertyChangedEventHandler PropertyChanged;

		#endregion
	}
}
