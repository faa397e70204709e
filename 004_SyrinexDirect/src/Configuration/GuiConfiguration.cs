/*
 * Holds the user interface colour scheme as ColorString values. Every explicit property setter
 * stores the new instance and raises Changed; DebitTextColor is an auto-property and does not
 * raise it. The class derives from ConfigurationBase and reports GuiConfiguration.Xml as its
 * default file name. The constructor sets a subset of colours, and the remaining colours keep
 * whatever a fresh ColorString holds. Clone makes a shallow copy, so the copy and the original
 * hold the same ColorString objects.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Web;
using System.Xml;
using System.Xml.Serialization;
using Syrinex.Direct.Collections;
using Syrinex.EvvaDex.ComponentModel;
using Syrinex.Direct.Utility;
using Syrinex.Imaging;

namespace Syrinex.Direct.Configuration {
	/// <summary>
	/// ComVisible(false) keeps the type out of COM. The TypeConverter attribute attaches
	/// UntitledExpandableObjectConverter as the converter that component-model tools use.
	/// </summary>
	[ComVisible(false)]
	[TypeConverter(typeof(UntitledExpandableObjectConverter))]
	public class GuiConfiguration : ConfigurationBase {

		/// <summary>
		/// The field is static, so every instance reports the same name through DefaultFileName.
		/// </summary>
		private static string _fileName = "GuiConfiguration.Xml";
		/// <summary>
		/// Notify subscribers that this Configuration has been changed.
		/// </summary>
		public event EventHandler Changed;

		/// <summary>
		/// Constructs an GuiConfiguration with arbitrary default values.
		/// </summary>
		public GuiConfiguration() {
			// The constructor sets Color on the existing ColorString instances instead of going
			// through the properties, so Changed is not raised while the object is being built.
			_foregroundColor.Color = System.Drawing.SystemColors.ControlText;
			_foregroundHighlightColor.Color = System.Drawing.SystemColors.HighlightText;
			_backgroundColor.Color = System.Drawing.SystemColors.ControlDark;
			_backgroundHighlightColor.Color = System.Drawing.SystemColors.ControlLightLight;
			_readOnlyCellHighlightColor.Color = System.Drawing.Color.White;
			// A light blue-grey marks read-only columns, and the dark grey below is their
			// text colour.
			_readOnlyColumnColor.Color = System.Drawing.Color.FromArgb(176, 196, 222);
			_readOnlyForegroundColor.Color = System.Drawing.Color.FromArgb(64, 64, 64);
			_rejectCellColumnColor.Color = System.Drawing.Color.Red;
			_rejectCellForegroundColor.Color = System.Drawing.Color.Black;
			_rejectCellHighlightColor.Color = System.Drawing.Color.White;
			// DebitTextColor gets a fresh ColorString here because, unlike the other colours, it
			// has no field initialiser and would otherwise be null.
			DebitTextColor = new ColorString() { Color = System.Drawing.Color.Red };
		}

		#region Private Members
		/// <summary>
		/// Each field starts as its own ColorString, so a getter returns null only after a caller
		/// has set null.
		/// </summary>
		ColorString	_backgroundColor = new ColorString();
		ColorString	_backgroundHighlightColor = new ColorString();
		ColorString	_foregroundColor = new ColorString();
		ColorString	_foregroundHighlightColor = new ColorString();
		ColorString _toolbarColor = new ColorString();
		ColorString _toolbarHighlightColor = new ColorString();
		ColorString _toolbarTextColor = new ColorString();
		ColorString _activeCaptionColor = new ColorString();
		ColorString _activeCaptionHighlightColor = new ColorString();
		ColorString _activeCaptionTextColor = new ColorString();
		ColorString _captionColor = new ColorString();
		ColorString _captionHighlightColor = new ColorString();
		ColorString _captionTextColor = new ColorString();
		ColorString _rowColor = new ColorString();
		ColorString _rowHighlightColor = new ColorString();
		ColorString _rowTextColor = new ColorString();
		ColorString _alternateRowColor = new ColorString();
		ColorString _alternateRowHighlightColor = new ColorString();
		ColorString _alternateRowTextColor = new ColorString();
		ColorString _activeRowColor = new ColorString();
		ColorString _activeRowHighlightColor = new ColorString();
		ColorString _activeRowTextColor = new ColorString();
		ColorString	_activeCellColor = new ColorString();
		ColorString	_activeCellHighlightColor = new ColorString();
		ColorString	_activeCellTextColor = new ColorString();
		/// <summary>
		/// This field backs ReadOnlyCellColor, and _readOnlyForegroundColor backs
		/// ReadOnlyCellTextColor, so the field names and property names differ here.
		/// </summary>
		ColorString	_readOnlyColumnColor = new ColorString();
		ColorString	_readOnlyCellHighlightColor = new ColorString();
		ColorString	_readOnlyForegroundColor = new ColorString();

		/// <summary>
		/// _rejectCellColumnColor backs RejectCellColor, and _rejectCellForegroundColor backs
		/// RejectCellTextColor.
		/// </summary>
		ColorString	_rejectCellColumnColor = new ColorString();
		ColorString	_rejectCellHighlightColor = new ColorString();
		ColorString	_rejectCellForegroundColor = new ColorString();
		#endregion

		#region Properties
		/// <summary>
		/// Category and Description group and label the property in component-model tools. The
		/// setter replaces the stored instance and then notifies subscribers.
		/// </summary>
		[Category("Appearance"), Description("The color to be used for the Background")]
		public ColorString BackgroundColor {
			get { return _backgroundColor; }
			set {
				// Null is accepted and stored, and Changed still fires.
				_backgroundColor = value;
				OnChanged();
			}
		}

		[Category("Appearance"), Description("The color to be used for any Background highlgihts")]
		public ColorString BackgroundHighlightColor {
			get { return _backgroundHighlightColor;	}
			set	{
				_backgroundHighlightColor = value;
				OnChanged();
			}
		}

		[Category("Appearance"), Description("The color to be used for the Foreground")]
		public ColorString ForegroundColor {
			get { return _foregroundColor; }
			set	{
				_foregroundColor = value;
				OnChanged();
			}
		}

		[Category("Appearance"), Description("The color to be used for any Foreground highlights")]
		public ColorString ForegroundHighlightColor {
			get { return _foregroundHighlightColor; }
			set {
				_foregroundHighlightColor = value; 
				OnChanged();
			}
		}

		/// <summary>
		/// Changed is raised only when a new instance is assigned. Changing the Color of the
		/// instance this getter returns does not pass through OnChanged.
		/// </summary>
		[Category("Appearance")]
		public ColorString ActiveCellColor {
			get { return _activeCellColor; }
			set {
				_activeCellColor = value;
				OnChanged();
			}
		}

		[Category("Appearance")]
		public ColorString ActiveCellHighlightColor {
			get { return _activeCellHighlightColor; }
			set { 
				_activeCellHighlightColor = value;
				OnChanged();
			}
		}

		[Category("Appearance")]
		public ColorString ActiveCellTextColor {
			get { return _activeCellTextColor; }
			set {
				_activeCellTextColor = value;
				OnChanged();
			}
		}

		/// <summary>
		/// The row, alternate-row and active-row colours each come as a background, highlight and
		/// text triple, and each member is a separate ColorString that is set on its own.
		/// </summary>
		[Category("Appearance")]
		public ColorString ActiveRowColor {
			get { return _activeRowColor; }
			set {
				_activeRowColor = value;
				OnChanged();
			}
		}

		[Category("Appearance")]
		public ColorString ActiveRowHighlightColor {
			get { return _activeRowHighlightColor; }
			set {
				_activeRowHighlightColor = value;
				OnChanged();
			}
		}

		[Category("Appearance")]
		public ColorString ActiveRowTextColor {
			get { return _activeRowTextColor; }
			set {
				_activeRowTextColor = value;
				OnChanged();
			}
		}

		[Category("Appearance")]
		public ColorString AlternateRowColor {
			get { return _alternateRowColor; }
			set {
				_alternateRowColor = value;
				OnChanged();
			}
		}

		[Category("Appearance")]
		public ColorString AlternateRowHighlightColor {
			get { return _alternateRowHighlightColor; }
			set {
				_alternateRowHighlightColor = value;
				OnChanged();
			}
		}

		[Category("Appearance")]
		public ColorString AlternateRowTextColor {
			get { return _alternateRowTextColor; }
			set {
				_alternateRowTextColor = value;
				OnChanged();
			}
		}

		/// <summary>
		/// Assigning the instance that is already stored still raises Changed, because nothing is
		/// compared before the notification.
		/// </summary>
		[Category("Appearance")]
		public ColorString CaptionColor {
			get { return _captionColor; }
			set {
				_captionColor = value;
				OnChanged();
			}
		}


		[Category("Appearance")]
		public ColorString CaptionHighlightColor {
			get { return _captionHighlightColor; }
			set {
				_captionHighlightColor = value;
				OnChanged();
			}
		}

		[Category("Appearance")]
		public ColorString CaptionTextColor {
			get { return _captionTextColor; }
			set {
				_captionTextColor = value;
				OnChanged();
			}
		}

		/// <summary>
		/// Each Appearance colour setter takes the same two steps, storing the value and then
		/// calling OnChanged, so subscribers read the new value when they are notified.
		/// </summary>
		[Category("Appearance")]
		public ColorString RowColor {
			get { return _rowColor; }
			set {
				_rowColor = value;
				OnChanged();
			} 
		}

		[Category("Appearance")]
		public ColorString RowHighlightColor {
			get { return _rowHighlightColor; }
			set {
				_rowHighlightColor = value;
				OnChanged();
			}
		}

		[Category("Appearance")]
		public ColorString ActiveCaptionColor {
			get { return _activeCaptionColor; }
			set {
				_activeCaptionColor = value;
				OnChanged();
			}
		}

		[Category("Appearance")]
		public ColorString ActiveCaptionHighlightColor {
			get { return _activeCaptionHighlightColor; }
			set {
				_activeCaptionHighlightColor = value;
				OnChanged();
			}
		}

		[Category("Appearance")]
		public ColorString ActiveCaptionTextColor {
			get { return _activeCaptionTextColor; }
			set {
				_activeCaptionTextColor = value;
				OnChanged();
			}
		}

		[Category("Appearance")]
		public ColorString RowTextColor {
			get { return _rowTextColor; }
			set {
				_rowTextColor = value;
				OnChanged();
			}
		}

		/// <summary>
		/// None of the three toolbar colours has a Description attribute or a constructor default.
		/// </summary>
		[Category("Appearance")]
		public ColorString ToolbarColor {
			get { return _toolbarColor; }
			set {
				_toolbarColor = value;
				OnChanged();
			}
		}

		[Category("Appearance")]
		public ColorString ToolbarHighlightColor {
			get { return _toolbarHighlightColor; }
			set {
				_toolbarHighlightColor = value;
				OnChanged();
			}
		}

		[Category("Appearance")]
		public ColorString ToolbarTextColor {
			get { return _toolbarTextColor; }
			set {
				_toolbarTextColor = value;
				OnChanged();
			}
		}

		[Category("Appearance")]
		public ColorString ReadOnlyCellColor {
			get { return _readOnlyColumnColor; }
			set { 
				_readOnlyColumnColor = value;
				OnChanged(); }
		}
		[Category("Appearance")]
		public ColorString ReadOnlyCellHighlightColor {
			get { return _readOnlyCellHighlightColor; }
			set {
				_readOnlyCellHighlightColor = value; 
				OnChanged();
			}
		}
		[Category("Appearance")]
		public ColorString ReadOnlyCellTextColor {
			get { return _readOnlyForegroundColor; }
			set {
				_readOnlyForegroundColor = value; 
				OnChanged();
			}
		}

		/// <summary>
		/// The constructor makes this colour red, with black text and a white highlight.
		/// </summary>
		[Category("Appearance")]
		public ColorString RejectCellColor {
			get { return _rejectCellColumnColor; }
			set { 
				_rejectCellColumnColor = value;
				OnChanged(); }
		}

		[Category("Appearance")]
		public ColorString RejectCellHighlightColor {
			get { return _rejectCellHighlightColor; }
			set {
				_rejectCellHighlightColor = value; 
				OnChanged();
			}
		}

		[Category("Appearance")]
		public ColorString RejectCellTextColor {
			get { return _rejectCellForegroundColor; }
			set {
				_rejectCellForegroundColor = value; 
				OnChanged();
			}
		}

		/// <summary>
		/// Browsable(false) hides the file name from property grids, and XmlIgnore keeps it out of
		/// the serialized XML, so it is not written to the file.
		/// </summary>
		[Browsable(false), XmlIgnore]
		public override string DefaultFileName {
			get { return _fileName; }
		}

		/// <summary>
		/// This is an auto-property. Assigning it does not call OnChanged, and it has no Appearance
		/// category.
		/// </summary>
		public ColorString DebitTextColor { get; set; }

		#endregion

		#region Protected Members

		/// <summary>
		/// Raises Changed with this instance as sender and empty event arguments; when there are no
		/// subscribers nothing happens. Derived classes can override it to react to every colour
		/// change made through the setters.
		/// </summary>
		protected virtual void OnChanged() {
			if(Changed != null) {
				Changed(this, EventArgs.Empty);
			}
		}
		#endregion

		#region Public Members
		/// <summary>
		/// Creates a copy of this GuiConfiguration.
		/// </summary>
		/// <returns>The copied GuiConfiguration.</returns>
		public override object Clone() {
			// MemberwiseClone copies field references. The copy therefore shares every ColorString
			// with the original. It also receives the Changed delegate, so the original's
			// subscribers are notified when the copy's setters run.
			GuiConfiguration copy = (GuiConfiguration)base.MemberwiseClone();
			return copy;
		}
		#endregion
	}
}
