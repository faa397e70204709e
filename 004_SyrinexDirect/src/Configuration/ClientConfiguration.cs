/*
 * Holds client-side settings: submit permission flags, device choice, cache, timeout and server
 * URL values, and an optional amount recognition setting and zip directive list. The properties
 * are plain pass-throughs to private fields, some of which are declared after the properties that
 * use them. Clone copies every field into a new instance, cloning the recognition setting and the
 * directive list.
 */
using System.Collections;
using System.ComponentModel;

using Syrinex.EvvaDex.ComponentModel;
using Syrinex.EvvaDex.Configuration;
using Syrinex.Direct;
using Syrinex.Direct.Utility;

namespace Syrinex.Direct.Configuration
{
	[TypeConverter(typeof(UntitledExpandableObjectConverter))]	
	public class ClientConfiguration : ConfigurationBase
	{
		#region Public Constants

		/// <summary>
		/// Timeout in milliseconds for client to server (web service) calls.
		/// </summary>
		public const int DefaultTimeout = 10000;

		#endregion Public Constants
		#region Private Constants

		/// <summary>
		/// Shared by every instance and returned by DefaultFileName.
		/// </summary>
		private static string _fileName = "ClientConfiguration.Xml";
		
		private bool _useTestDevice = false;
		/// <summary>
		/// Has no initializer, so it is null until set, unlike the string fields that start empty.
		/// </summary>
		private string _captureDeviceLibrary;
		private double _deviceId=0;
		private int _cacheLifeDays=0;
		private bool _useVirtualConnection = false;
		
		private bool _allowZeroAmountOverride = false;
		private bool _allowFailedItemSubmit  = false;
		private bool _allowZeroItemSubmit = false;
		private bool _allowOutOfBalanceSubmit = false;
		private bool _allowTypeErrorItemSubmit = false;
		private bool _allowOfflineRunSubmit = false;
		private AmountRecognitionConfiguration _recoConfig = null;

		private bool _enableRemovalReason = false;

		#endregion Private Constants

		#region Construction

		public ClientConfiguration()
		{
			
		}
		#endregion Construction

		#region Public Properties 

		public bool EnableRemovalReason
		{
			get
			{return _enableRemovalReason;}
			set
			{_enableRemovalReason = value;}
		}
		public AmountRecognitionConfiguration RecognitionConfiguration
		{
			get
			{return _recoConfig;}
			set
			{_recoConfig = value;}
		}
		/// <summary>
		/// All six Allow flags start false and change only through their properties or through
		/// Clone.
		/// </summary>
		public bool AllowOfflineRunSubmit
		{
			get
			{return _allowOfflineRunSubmit;}
			set
			{_allowOfflineRunSubmit = value;}
		}
		public bool UseVirtualConnection
		{
			get
			{return _useVirtualConnection;}
			set
			{_useVirtualConnection = value;}
		}

		public bool AllowFailedItemSubmit
		{
			get
			{return _allowFailedItemSubmit;}
			set
			{_allowFailedItemSubmit = value;}
		}
		public bool AllowTypeErrorItemSubmit
		{
			get
			{return _allowTypeErrorItemSubmit;}
			set
			{_allowTypeErrorItemSubmit = value;}
		}
		public bool AllowZeroItemSubmit
		{
			get
			{return _allowZeroItemSubmit;}
			set
			{_allowZeroItemSubmit = value;}
		}
		public bool AllowOutOfBalanceSubmit
		{
			get
			{return _allowOutOfBalanceSubmit;}
			set
			{_allowOutOfBalanceSubmit = value;}
		}
		public bool AllowZeroAmountOverride
		{
			get
			{return _allowZeroAmountOverride;}
			set
			{_allowZeroAmountOverride = value;}
		}
		public int CacheLifeDays
		{
			get
			{return _cacheLifeDays;}
			set
			{_cacheLifeDays = value;}
		}
		// Timeout in milliseconds for client to server (web service) calls.
		public int Timeout
		{
			get
			{return _timeout;}
			set
			{ _timeout = value; }
		}

		/// <summary>
		/// Stores null or any other string unchanged; no URL checking is done here.
		/// </summary>
		public string SiteServerUrl
		{
			get
			{return _SiteServerUrl;}
			set
			{_SiteServerUrl = value;
					}
		}
		/// <summary>
		/// Defaults to true through the _automaticallyClearImageCache initializer.
		/// </summary>
		public bool AutomaticallyClearImageCache
		{
			get
			{return _automaticallyClearImageCache;}
			set
			{_automaticallyClearImageCache = value;}
		}
		public bool UseTestDevice
		{
			get
			{return _useTestDevice;}
			set
			{_useTestDevice = value;}
		}
		/// <summary>
		/// XmlSerializer attribute declaring that the ArrayList's items are ZipDirective objects.
		/// </summary>
		[System.Xml.Serialization.XmlArrayItem(typeof(ZipDirective))]
		public ArrayList ZipFileDirectives
		{
			get
			{return _directives;}
			set
			{_directives = value;}
		}

		/// <summary>
		/// Not shown in property grids and not serialized; the value comes from the static
		/// _fileName.
		/// </summary>
		[Browsable(false)]
		[System.Xml.Serialization.XmlIgnore]
		public override string DefaultFileName
		{
			get
			{return ClientConfiguration._fileName;}
		}

		public string CaptureDeviceLibrary
		{
			get
			{return _captureDeviceLibrary;}
			set
			{_captureDeviceLibrary = value;}
		}
		public double DeviceId
		{
			get
			{return _deviceId;}
			set
			{_deviceId = value;}
		}

		/// <summary>
		/// Reads -1 until a value is assigned.
		/// </summary>
		public int MaxConnections
		{
			get
			{ return _maxConnections; }
			set
			{ _maxConnections = value; }
		}		
		/// <summary>
		/// Starts at DefaultTimeout, which is 10000 milliseconds, or ten seconds.
		/// </summary>
		private int _timeout = DefaultTimeout;		// in milliseconds.
		private string _SiteServerUrl = string.Empty;
		private bool _automaticallyClearImageCache = true;
		private string _parmsDirectory = string.Empty;
		private int _maxConnections = -1;			// No Default.
		/// <summary>
		/// Starts as an empty list; the ZipFileDirectives setter may replace it, including with
		/// null.
		/// </summary>
		private ArrayList _directives = new ArrayList();


		public string ConfigurationPath
		{
			get
			{ return _configurationPath; }
			set
			{ _configurationPath = value; }
		}
		public string DataCachePath
		{
			get
			{ return _dataCachePath; }
			set
			{ _dataCachePath = value;  }
		}
		private string _dataCachePath = string.Empty;
		private string _configurationPath = string.Empty;

		#endregion
		#region Implementation of Abstract members in Base Class
		public override object Clone()
		{
			ClientConfiguration client = new ClientConfiguration();
			client._timeout = _timeout;
			client._SiteServerUrl = _SiteServerUrl;
			client._useTestDevice = _useTestDevice;
			client._automaticallyClearImageCache = _automaticallyClearImageCache;
			client._parmsDirectory = _parmsDirectory;
			client._captureDeviceLibrary = _captureDeviceLibrary;
			client._deviceId = _deviceId;
			client._cacheLifeDays = _cacheLifeDays;
			client._allowFailedItemSubmit = _allowFailedItemSubmit;
			client._allowOutOfBalanceSubmit = _allowOutOfBalanceSubmit;
			client._allowTypeErrorItemSubmit = _allowTypeErrorItemSubmit;
			client._allowZeroItemSubmit = _allowZeroItemSubmit;
			client._allowZeroAmountOverride = _allowZeroAmountOverride;
			client._allowOfflineRunSubmit = _allowOfflineRunSubmit;
			client._enableRemovalReason = _enableRemovalReason;
			client._maxConnections = _maxConnections;
			client._dataCachePath = _dataCachePath;
			client._configurationPath = _configurationPath;
			client._useVirtualConnection = _useVirtualConnection;
		
			// Null stays null, because the new instance's _recoConfig field already starts as
			// null.
			if (_recoConfig != null)
			{
				client._recoConfig = (AmountRecognitionConfiguration)_recoConfig.Clone();
			}
			// ArrayList.Clone is shallow: the copy is a separate list holding the same
			// ZipDirective references. When _directives is null this branch is skipped, so the
			// clone keeps the empty list from its field initializer instead of null.
			if (_directives != null)
			{
				client._directives = (System.Collections.ArrayList)_directives.Clone();
			}
			return client;
		}
		#endregion Implementation of Abstract members in Base Class

		
	}
}
