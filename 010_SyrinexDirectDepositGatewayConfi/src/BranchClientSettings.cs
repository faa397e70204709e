/*
 * Holds the per-profile settings for the branch client: submit permissions, menu visibility
 * switches, image and cache options, capture engine connection values, the auto-submit window and
 * agent timings, plus a GuiConfiguration colour scheme. The constructor lays a fixed set of
 * defaults over the field initializers, so the constructed object defines the starting state, not
 * the initializers. WriteConfigToXML turns the whole object into XML through XmlFactory. The
 * auto-submit times reach XML only as tick counts, because their TimeSpan properties carry
 * XmlIgnore. Clone copies every field shallowly and then gives only GuiConfig its own copy.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using Syrinex.Direct.DepositGateway.Configuration;
using Syrinex.Direct.Configuration;
using Syrinex.Direct.Utility;
using Syrinex.Imaging;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    /// <summary>
    /// Serializable allows runtime copies of the object. The XmlType namespace qualifies the XML
    /// written for this type, so whatever reads that XML must use the same namespace.
    /// </summary>
    [Serializable]
    [System.Xml.Serialization.XmlType(Namespace="http://schemas.solnero.com/direct/depositgateway/config")]
	public class BranchClientSettings : ICloneable
	{
		/// <summary>
		/// Both byte payloads start null, and the constructor leaves them null; nothing here loads
		/// them from the ApplicationIcon or SplashImage names.
		/// </summary>
		private byte[]						_applicationIconBytes = null;
		private byte[]						_applicationSplashImageBytes = null;
		private bool						_allowFailedItemSubmit = true;
		private bool						_allowOfflineRunSubmit = true;
		private bool						_allowOutOfBalanceSubmit = true;
		private bool						_allowTypeErrorItemSubmit = true;
        private bool                        _allowZeroAmountOverride = true;
        private bool						_allowZeroItemSubmit = true;
		private bool						_automaticallyClearImageCache = true;
		private string						_applicationIcon = string.Empty;
		private string						_applicationTitle = string.Empty;
		private string						_resourceFolder = string.Empty;
		/// <summary>
		/// There is no initializer here, so DefaultImageFormat holds the enum's zero value until
		/// the constructor sets it to Bitonal.
		/// </summary>
		private ImageType					_defaultImageFormat;
		private bool						_enableRemovalReason;
		private System.Boolean				_showAdminEndOfDay = true;
		private System.Boolean				_showAdminLogoutLogin = true;
		private System.Boolean				_showAdminProcessingDate = true;
		private System.Boolean				_showAdminReports = true;
		private System.Boolean				_showAdminRescanItem = true;
		private System.Boolean				_showAdminReviewRuns = true;
		private System.Boolean				_showAdminSelectBranch = true;
		private System.Boolean				_showCaptureRejectRepair = true;
		private System.Boolean				_showImageSaveOrientation = true;
		private System.Boolean				_showItemsCutPaste = true;
		private System.Boolean				_showItemsDupReview = true;
		private System.Boolean				_showItemsInsert = true;
		private System.Boolean				_showItemsOverride = true;
		private System.Boolean				_showItemsRemove = true;
		private System.Boolean				_showItemsReplaceImage = true;
		private System.Boolean				_showItemsVirtualItem = true;
		private System.Boolean				_showChangePassword = true;
		private System.Boolean				_skipSecondLogin = true;
		private string						_splashImage = string.Empty;
		private GuiConfiguration			_guiConfig = null;
		/// <summary>
		/// The initializers of 7 here and of true for _selectiveMICR are not what a new instance
		/// reports, because the constructor overwrites them with 3 and false.
		/// </summary>
		private System.Int32				_cacheDurationDays = 7;
		private System.Int32				_captureEngineConnections = 3;
		/// <summary>
		/// The constructor does not assign this field, so 300000 is the starting value.
		/// ShowChangePassword, EnableEditingDeviceId, ResourceFolder and AuditFields likewise keep
		/// their initializer values.
		/// </summary>
		private Int32						_captureEngineConnectionTimeout = 300000;
		private bool						_useVirtualConnection = false;
		private System.Int32				_captureRefreshRate = 10;
		private bool						_uploadGrayScale = true;
		private bool						_selectiveMICR = true;
		/// <summary>
		/// Both lists start empty rather than null, so callers can add to them straight away unless
		/// a setter later stores null.
		/// </summary>
		private List<ZipDirective>			_zipFileDirectives = new List<ZipDirective>();
		private byte[]						_zipFileBytes = null;
		private bool						_enableEditingDeviceId = true;
		private List<string>				_auditFields = new List<string>();

		/// <summary>
		/// Most fields are reassigned here through their properties. Where the value matches the
		/// initializer this changes nothing, but CacheDurationDays, SelectiveMICR, ApplicationIcon,
		/// ApplicationTitle and SplashImage do change.
		/// </summary>
		public BranchClientSettings() : base()
		{
			AllowFailedItemSubmit = true;
			AllowOfflineRunSubmit = true;
			AllowOutOfBalanceSubmit = true;
			AllowTypeErrorItemSubmit = true;
			AllowZeroAmountOverride = true;
			AllowZeroItemSubmit = true;
			AutomaticallyClearImageCache = true;
			ApplicationIcon = "DirectBranch.ico";
			ApplicationTitle = "Direct Branch";
			DefaultImageFormat = ImageType.Bitonal;
			EnableRemovalReason = false;
			GuiConfig = new GuiConfiguration();
			ShowAdminEndOfDay = true;
			ShowAdminLogoutLogin = true;
			ShowAdminProcessingDate = true;
			ShowAdminReports = true;
			ShowAdminRescanItem = true;
			ShowAdminReviewRuns = true;
			ShowAdminSelectBranch = true;
			ShowCaptureRejectRepair = true;
			ShowImageSaveOrientation = true;
			ShowItemsCutPaste = true;
			ShowItemsDupReview = true;
			ShowItemsInsert = true;
			ShowItemsOverride = true;
			ShowItemsRemove = true;
			ShowItemsReplaceImage = true;
			ShowItemsVirtualItem = true;
			SkipSecondLogin = true;
			SplashImage = "DirectBranch.bmp";
			// This overrides the initializer of 7, so a new instance reports 3.
			CacheDurationDays = 3;
			CaptureEngineConnections = 3;
			UseVirtualConnection = false;
			CaptureRefreshRate = 10;
			UploadGrayscale = true;
			// This overrides the true initializer, so SelectiveMICR starts as false.
			SelectiveMICR = false;
			ZipFileDirectives = new List<ZipDirective>();

			// This replaces the GuiConfiguration created a few lines above. Only this second
			// instance receives the colours below and stays on the object.
			GuiConfig = new GuiConfiguration();
			// Each entry's Color is set in place, so GuiConfiguration must already create these
			// colour entries in its constructor, or these lines throw. FromArgb with three values
			// gives a fully opaque colour; for example (230, 230, 250) becomes the background.
			GuiConfig.ActiveCaptionColor.Color = System.Drawing.Color.FromArgb(0, 0, 192);
			GuiConfig.ActiveCaptionHighlightColor.Color = System.Drawing.Color.FromArgb(255, 255, 255);
			GuiConfig.ActiveCaptionTextColor.Color = System.Drawing.Color.FromArgb(255, 255, 0);
			GuiConfig.BackgroundColor.Color = System.Drawing.Color.FromArgb(230, 230, 250);
			GuiConfig.BackgroundHighlightColor.Color = System.Drawing.Color.FromArgb(250, 250, 240);
			GuiConfig.ForegroundColor.Color = System.Drawing.Color.FromArgb(0, 0, 128);
			GuiConfig.ForegroundHighlightColor.Color = System.Drawing.Color.FromArgb(0, 0, 255);
			GuiConfig.ActiveCellColor.Color = System.Drawing.Color.FromArgb(0, 0, 255);
			GuiConfig.ActiveCellHighlightColor.Color = System.Drawing.Color.FromArgb(255, 255, 255);
			GuiConfig.ActiveCellTextColor.Color = System.Drawing.Color.FromArgb(0, 0, 0);
			GuiConfig.ActiveRowColor.Color = System.Drawing.Color.FromArgb(255, 255, 0);
			GuiConfig.ActiveRowHighlightColor.Color = System.Drawing.Color.FromArgb(255, 255, 255);
			GuiConfig.ActiveRowTextColor.Color = System.Drawing.Color.FromArgb(0, 0, 192);
			GuiConfig.AlternateRowColor.Color = System.Drawing.Color.FromArgb(169, 169, 169);
			GuiConfig.AlternateRowHighlightColor.Color = System.Drawing.Color.FromArgb(255, 255, 255);
			GuiConfig.AlternateRowTextColor.Color = System.Drawing.Color.FromArgb(64, 64, 64);
			GuiConfig.CaptionColor.Color = System.Drawing.Color.FromArgb(0, 0, 64);
			GuiConfig.CaptionHighlightColor.Color = System.Drawing.Color.FromArgb(255, 255, 255);
			GuiConfig.CaptionTextColor.Color = System.Drawing.Color.FromArgb(255, 255, 192);
			GuiConfig.RowColor.Color = System.Drawing.Color.FromArgb(224, 224, 224);
			GuiConfig.RowHighlightColor.Color = System.Drawing.Color.FromArgb(255, 255, 255);
			GuiConfig.RowTextColor.Color = System.Drawing.Color.FromArgb(64, 64, 64);
			GuiConfig.ToolbarColor.Color = System.Drawing.Color.FromArgb(128, 128, 128);
			GuiConfig.ToolbarHighlightColor.Color = System.Drawing.Color.FromArgb(230, 230, 250);
			GuiConfig.ToolbarTextColor.Color = System.Drawing.Color.FromArgb(0, 0, 128);
		}

		public bool AllowFailedItemSubmit
		{
			get { return _allowFailedItemSubmit; }
			set { _allowFailedItemSubmit = value; }
		}

		public bool AllowOfflineRunSubmit
		{
			get { return _allowOfflineRunSubmit; }
			set { _allowOfflineRunSubmit = value; }
		}

		public bool AllowOutOfBalanceSubmit
		{
			get { return _allowOutOfBalanceSubmit; }
			set { _allowOutOfBalanceSubmit = value; }
		}

		public bool AllowTypeErrorItemSubmit
		{
			get { return _allowTypeErrorItemSubmit; }
			set { _allowTypeErrorItemSubmit = value; }
		}

		public bool AllowZeroAmountOverride
		{
			get { return _allowZeroAmountOverride; }
			set { _allowZeroAmountOverride = value; }
		}

		public bool AllowZeroItemSubmit
		{
			get { return _allowZeroItemSubmit; }
			set { _allowZeroItemSubmit = value; }
		}

		public bool AutomaticallyClearImageCache
		{
			get { return _automaticallyClearImageCache; }
			set { _automaticallyClearImageCache = value; }
		}

		public string ApplicationIcon
		{
			get { return _applicationIcon; }
			set { _applicationIcon = value; }
		}
		public byte[] ApplicationIconBytes
		{
			get { return _applicationIconBytes; }
			set { _applicationIconBytes = value; }
		}
		public byte[] ApplicationSplashImageBytes
		{
			get { return _applicationSplashImageBytes; }
			set { _applicationSplashImageBytes = value; }
		}

		public string ApplicationTitle
		{
			get { return _applicationTitle; }
			set { _applicationTitle = value; }
		}

		public string ResourceFolder
		{
			get { return _resourceFolder; }
			set { _resourceFolder = value; }
		}

		public ImageType DefaultImageFormat
		{
			get { return _defaultImageFormat; }
			set { _defaultImageFormat = value; }
		}

		public bool EnableRemovalReason
		{
			get { return _enableRemovalReason; }
			set { _enableRemovalReason = value; }
		}
		
		public GuiConfiguration GuiConfig
		{
			get { return _guiConfig; }
			set { _guiConfig = value; }
		}

		public bool ShowAdminEndOfDay
		{
			get { return _showAdminEndOfDay; }
			set { _showAdminEndOfDay = value; }
		}

		public bool ShowAdminLogoutLogin
		{
			get { return _showAdminLogoutLogin; }
			set { _showAdminLogoutLogin = value; }
		}

		public bool ShowAdminProcessingDate
		{
			get { return _showAdminProcessingDate; }
			set { _showAdminProcessingDate = value; }
		}

		public bool ShowAdminReports
		{
			get { return _showAdminReports; }
			set { _showAdminReports = value; }
		}

		public bool ShowAdminRescanItem
		{
			get { return _showAdminRescanItem; }
			set { _showAdminRescanItem = value; }
		}

		public bool ShowAdminReviewRuns
		{
			get { return _showAdminReviewRuns; }
			set { _showAdminReviewRuns = value; }
		}

		public bool ShowAdminSelectBranch
		{
			get { return _showAdminSelectBranch; }
			set { _showAdminSelectBranch = value; }
		}

		public bool ShowCaptureRejectRepair
		{
			get { return _showCaptureRejectRepair; }
			set { _showCaptureRejectRepair = value; }
		}

		public bool ShowImageSaveOrientation
		{
			get { return _showImageSaveOrientation; }
			set { _showImageSaveOrientation = value; }
		}

		public bool ShowItemsCutPaste
		{
			get { return _showItemsCutPaste; }
			set { _showItemsCutPaste = value; }
		}

		public bool ShowItemsDupReview
		{
			get { return _showItemsDupReview; }
			set { _showItemsDupReview = value; }
		}

		public bool ShowItemsInsert
		{
			get { return _showItemsInsert; }
			set { _showItemsInsert = value; }
		}

		public bool ShowItemsOverride
		{
			get { return _showItemsOverride; }
			set { _showItemsOverride = value; }
		}

		public bool ShowItemsRemove
		{
			get { return _showItemsRemove; }
			set { _showItemsRemove = value; }
		}

		public bool ShowItemsReplaceImage
		{
			get { return _showItemsReplaceImage; }
			set { _showItemsReplaceImage = value; }
		}

		public bool ShowItemsVirtualItem
		{
			get { return _showItemsVirtualItem; }
			set { _showItemsVirtualItem = value; }
		}

		public bool ShowChangePassword
		{
			get { return _showChangePassword; }
			set { _showChangePassword = value; }
		}

		public bool SkipSecondLogin
		{
			get { return _skipSecondLogin; }
			set { _skipSecondLogin = value; }
		}

		public string SplashImage
		{
			get { return _splashImage; }
			set { _splashImage = value; }
		}

		public System.Int32 CacheDurationDays
		{
			get { return _cacheDurationDays; }
			set { _cacheDurationDays = value; }
		}

		public int CaptureEngineConnections
		{
			get { return _captureEngineConnections; }
			set { _captureEngineConnections = value; }
		}
		
		public Int32 CaptureEngineConnectionTimeout
		{
			get { return _captureEngineConnectionTimeout; }
			set { _captureEngineConnectionTimeout = value; }
		}

		public bool UseVirtualConnection
		{
			get { return _useVirtualConnection; }
			set { _useVirtualConnection = value; }
		}

		public int CaptureRefreshRate
		{
			get { return _captureRefreshRate; }
			set { _captureRefreshRate = value; }
		}

		public bool UploadGrayscale
		{
			get { return _uploadGrayScale; }
			set { _uploadGrayScale = value; }
		}

		public bool SelectiveMICR
		{
            get { return _selectiveMICR; }
			set { _selectiveMICR = value; }
		}

		public List<String> AuditFields
		{
			get { return _auditFields; }
			set { _auditFields = value; }
		}
       
		public List<ZipDirective> ZipFileDirectives
		{
			get { return _zipFileDirectives; }
			set { _zipFileDirectives = value; }
		}

		public byte[] ZipFileBytes
		{
			get { return _zipFileBytes; }
			set { _zipFileBytes = value; }
		}

		public bool EnableEditingDeviceId
		{
			get { return _enableEditingDeviceId; }
			set { _enableEditingDeviceId = value; }
		}

		#region Functions

		/// <summary>
		/// Serializes this object with every nested setting, including GuiConfig, AgentSettings and
		/// the tick-based auto-submit times.
		/// </summary>
		public String WriteConfigToXML()
		{
			try
			{
				return XmlFactory.ToXmlString(this);
			}
			catch (System.Exception ex)
			{
				// Any exception is swallowed after its text goes to Trace, so callers get
				// String.Empty instead of an exception and must check for it.
				System.Diagnostics.Trace.WriteLine(ex.ToString());
				return String.Empty;
			}
		}

        #endregion

        #region AutoSubmit Config
        /// <summary>
        /// This defaults to false, so auto submit stays off until configured.
        /// </summary>
        private bool _autoSubmitEnabled;
        /// <summary>
        /// This switch turns auto submit on or off.
        /// </summary>
        public virtual bool AutoSubmitEnabled
        {
            get
            {
                return _autoSubmitEnabled;
            }
            set
            {
                _autoSubmitEnabled = value;
            }
        }


        /// <summary>
        /// The defaults are an idle limit of 10 and a warning of 30. The uint type rules out
        /// negative values.
        /// </summary>
        private uint _autoSubmitIdleMins = 10;
        /// <summary>
        /// Gets or sets the idle mins.
        /// </summary>
        /// <value>The idle mins.</value>
        public virtual uint AutoSubmitIdleMinutes
        {
            get
            {
                return _autoSubmitIdleMins;
            }
            set
            {
                _autoSubmitIdleMins = value;
            }
        }

        private uint _autoSubmitWarningSecs = 30;
        /// <summary>
        /// Gets or sets the warning secs.
        /// </summary>
        /// <value>The warning secs.</value>
        public virtual uint AutoSubmitWarningSeconds
        {
            get
            {
                return _autoSubmitWarningSecs;
            }
            set
            {
                _autoSubmitWarningSecs = value;
            }
        }

        /// <summary>
        /// By default the window runs from 16:30 to 19:30.
        /// </summary>
        private TimeSpan _autoSubmitStartTime = new TimeSpan(16, 30, 0);
        /// <summary>
        /// Gets or sets the start time.
        /// </summary>
        /// <value>The start time.</value>
        [System.Xml.Serialization.XmlIgnore]
        public virtual TimeSpan AutoSubmitStartTime
        {
            get
            {
                return _autoSubmitStartTime;
            }
            set
            {
                // The value is rebuilt from the absolute hour, minute and second parts, so days
                // and fractions of a second are dropped and negative values become positive. For
                // example, -04:15:00 has Hours -4 and Minutes -15 and is stored as 04:15:00, and
                // 1.02:30:00 is stored as 02:30:00.
                _autoSubmitStartTime = new TimeSpan(Math.Abs(value.Hours), Math.Abs(value.Minutes), Math.Abs(value.Seconds));
            }
        }

        private TimeSpan _autoSubmitEndTime = new TimeSpan(19, 30, 0);
        /// <summary>
        /// Gets or sets the end time.
        /// </summary>
        /// <value>The end time.</value>
        [System.Xml.Serialization.XmlIgnore]
        public virtual TimeSpan AutoSubmitEndTime
        {
            get
            {
                return _autoSubmitEndTime;
            }
            set
            {
                // This applies the same normalization as the start time. Nothing here checks that
                // the end time comes after the start time.
                _autoSubmitEndTime = new TimeSpan(Math.Abs(value.Hours), Math.Abs(value.Minutes), Math.Abs(value.Seconds));
            }
        }


        /// <summary>
        /// This parameter is to store the client-set auto submit start time as ticks, so it can be
        /// ported thru serialization. Don't call it directly!
        /// </summary>
        public virtual long AutoSubmitStartTimeTicks
        {
            // The tick count is what XML carries for the start time. 16:30 is 59,400 seconds,
            // which is 594,000,000,000 ticks.
            get
            {
                return _autoSubmitStartTime.Ticks;
            }
            set
            {
                // This setter stores the ticks as given, without the absolute-value rebuild the
                // TimeSpan setter applies. A time loaded this way can therefore keep days,
                // fractions or a negative sign.
                _autoSubmitStartTime = new TimeSpan(value);
            }
        }

        /// <summary>
        /// This parameter is to store the client-set auto submit end time as ticks, so it can be
        /// ported thru serialization. Don't call it directly!
        /// </summary>
        public virtual long AutoSubmitEndTimeTicks
        {
            get
            {
                // The default end time of 19:30 is 70,200 seconds, which travels as
                // 702,000,000,000 ticks.
                return _autoSubmitEndTime.Ticks;
            }
            set
            {
                _autoSubmitEndTime = new TimeSpan(value);
            }
        }

        /// <summary>
        /// Get or set configuration of client agent
        /// </summary>
        private ClientAgentSettings _agentSettings = new ClientAgentSettings();
        /// <summary>
        /// AgentSettings starts as a fresh ClientAgentSettings, but the setter accepts null and
        /// stores it.
        /// </summary>
        public ClientAgentSettings AgentSettings
        {
            get { return _agentSettings; }
            set
            {
                _agentSettings = value;
            }
        }
        #endregion


        #region ICloneable Members

        public object Clone()
        {
			// MemberwiseClone copies value fields and references. The lists, byte arrays and
			// AgentSettings object are therefore shared with the clone, so a change made to them
			// through either object shows in both.
			BranchClientSettings clonedClientCfg = MemberwiseClone() as BranchClientSettings;
			// Only GuiConfig gets its own copy, through ConfigurationBase.Clone. A null GuiConfig
			// makes this line throw, so GuiConfig must be set before Clone is called.
			clonedClientCfg.GuiConfig = (_guiConfig as ConfigurationBase).Clone() as GuiConfiguration;
            return clonedClientCfg;
        }

        #endregion
    }
}
