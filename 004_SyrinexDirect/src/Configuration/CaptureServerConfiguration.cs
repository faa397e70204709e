/*
 * Holds capture server settings as get/set properties over private fields with defaults, and names
 * the XML file it is stored under through DefaultFileName. Clone builds a new instance and copies
 * every field of this class. It clones the recognition and image quality settings when they are
 * set, and copies the directive list into a new ArrayList. Changes to the copy's scalar fields and
 * list membership therefore do not reach the original.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

using Syrinex.Direct.Utility;
using Syrinex.EvvaDex.ComponentModel;

namespace Syrinex.Direct.Configuration
{
	[TypeConverter(typeof(UntitledExpandableObjectConverter))]
	[ComVisible(false)]
	public class CaptureServerConfiguration :  ConfigurationBase
	{		
		#region Private Fields

		/// <summary>
		/// Static, so every instance reports the same file name through DefaultFileName; nothing
		/// here reassigns it.
		/// </summary>
		private static string _fileName = "CaptureServerConfiguration.Xml";

		private string _databaseConnectionString = string.Empty;
		private int _commandTimeout = 30; //in seconds.
		private string _dataCachePath = string.Empty;
		private AmountRecognitionConfiguration _amountRecogConfig = null;
		private ImageQualityAnalysisConfiguration _iqaConfig = null;
		/// <summary>
		/// Exposed as ObjectCacheTimeInSeconds, not as CacheLife, which reads _cacheLife below.
		/// </summary>
		private int _cacheTimeInSeconds = 120;
		private string _captureRunXslName = string.Empty;
		private string _configurationDirectory = string.Empty;
		/// <summary>
		/// Unlike their neighbours these two are public, so outside code can reach them directly as
		/// well as through CredentialsCacheTimeOutInMinutes and ValidateCredentials.
		/// </summary>
		public int _credentialsCacheTimeOutInMinutes = 15;  
		public bool  _validateCredentials = true;

		private string _sercureProxyIdentity = string.Empty;
		private string _sercureProxyPassword = string.Empty;
		private string _sercureProxyUrl = string.Empty;
		private int _sercureProxyUploadInterval = 30;
		private int _sercureProxyRunUploadDelay = 0;
		private int _secureProxyDownloadInterval = 30;  
		/// <summary>
		/// Starts as an empty list rather than null; the setter can still put null here, and Clone
		/// carries that over as null.
		/// </summary>
		private ArrayList _directives = new ArrayList();

		private string _CaptureServerName = string.Empty;

		private int _uploadItemCount = 1;
		private int _cacheLife = 30;

		private bool _uploadGrayscale = true;
		private int _secureProxyTimeout=100;//seconds

		#endregion Private Fields

		#region Construction
		public CaptureServerConfiguration()
		{
			
		}
		#endregion Construction

		#region Public Properties


		
		public string DatabaseConnectionString
		{
			get
			{return _databaseConnectionString;}
			set
			{_databaseConnectionString = value;}
		}		
		public int CommandTimeout
		{
			get
			{return _commandTimeout;}
			set
			{_commandTimeout = value;}
		}
		public string DataCachePath
		{
			get
			{return _dataCachePath;}
			set
			{_dataCachePath = value;}
		}
		/// <summary>
		/// Reads and writes _cacheTimeInSeconds, which defaults to 120.
		/// </summary>
		public  int ObjectCacheTimeInSeconds
		{
			get
			{return _cacheTimeInSeconds;}
			set
			{_cacheTimeInSeconds = value;}
		}

		public int CredentialsCacheTimeOutInMinutes
		{
			get
			{return _credentialsCacheTimeOutInMinutes;}
			set
			{_credentialsCacheTimeOutInMinutes = value;}
		}
		public bool ValidateCredentials
		{
			get
			{return _validateCredentials;}
			set
			{_validateCredentials = value;}
		}
		public AmountRecognitionConfiguration RecognitionConfiguration
		{
			get
			{return _amountRecogConfig;}
			set
			{_amountRecogConfig = value;}
		}
		/// <summary>
		/// Null until assigned; Clone copies it only when it is set.
		/// </summary>
		public ImageQualityAnalysisConfiguration IqaConfiguration
		{
			get
			{return _iqaConfig;}
			set
			{_iqaConfig = value;}
		}
		public string CaptureRunXslName
		{
			get
			{return _captureRunXslName;}
			set
			{_captureRunXslName = value;}
		}
		public string ConfigurationDirectory
		{
			get
			{return _configurationDirectory;}
			set
			{_configurationDirectory = value;}
		}
		/// <summary>
		/// Values are stored as given; the identity, password and URL all start as empty strings.
		/// </summary>
		public string SecureProxyIdentity
		{
			get
			{return _sercureProxyIdentity;}
			set
			{_sercureProxyIdentity = value;}
		}
		public string SecureProxyPassword
		{
			get
			{return _sercureProxyPassword;}
			set
			{_sercureProxyPassword = value;}
		}
		public string SecureProxyUrl
		{
			get
			{return _sercureProxyUrl;}
			set
			{_sercureProxyUrl = value;}
		}
		/// <summary>
		/// Tells XmlSerializer that the untyped ArrayList holds ZipDirective elements, so they are
		/// written and read back as that type.
		/// </summary>
		[System.Xml.Serialization.XmlArrayItem(typeof(ZipDirective))]
		public ArrayList ZipFileDirectives
		{
			get
			{return _directives;}
			set
			{_directives = value;}
		}
		public int SecureProxyDownloadInterval
		{
			get
			{return _secureProxyDownloadInterval;}
			set
			{_secureProxyDownloadInterval = value;}
		}
		public int SecureProxyUploadInterval
		{
			get
			{return _sercureProxyUploadInterval;}
			set
			{_sercureProxyUploadInterval = value;}
		}
		public int SecureProxyRunUploadDelay
		{
			get
			{return _sercureProxyRunUploadDelay;}
			set
			{_sercureProxyRunUploadDelay = value;}
		}
		public int SecureProxyTimeout
		{
			get
			{return _secureProxyTimeout;}
			set
			{_secureProxyTimeout=value;}
		}
   



		#endregion CaptureServerConfiguration
		#region Overrides
		/// <summary>
		/// Hidden from property grids and left out of XML serialization; the value comes from the
		/// static _fileName and is the same for every instance.
		/// </summary>
		[Browsable(false)]
		[System.Xml.Serialization.XmlIgnore]
		public override string DefaultFileName
		{
			get
			{return CaptureServerConfiguration._fileName;}
		}
		#endregion

		#region New Tolerance API
		public int UploadItemCount
		{
			get
			{ return _uploadItemCount; }
			set
			{ _uploadItemCount = value; }
		}
		#endregion

		#region Cloning Support		
		public override Object Clone()
		{
			CaptureServerConfiguration server = new CaptureServerConfiguration();
			server._databaseConnectionString = _databaseConnectionString;
			server._commandTimeout = _commandTimeout;
			server._dataCachePath = _dataCachePath;
			// A null recognition or image quality setting stays null in the copy, because the new
			// instance's fields start null.
			if (_amountRecogConfig != null)
			{
				server._amountRecogConfig = (AmountRecognitionConfiguration) _amountRecogConfig.Clone();
			}
			if (_iqaConfig != null)
			{
				server._iqaConfig = (ImageQualityAnalysisConfiguration) _iqaConfig.Clone();
			}
			server._cacheTimeInSeconds = _cacheTimeInSeconds;
			server._captureRunXslName = _captureRunXslName;
			server._configurationDirectory = _configurationDirectory;
			server._credentialsCacheTimeOutInMinutes = _credentialsCacheTimeOutInMinutes;
			server._validateCredentials = _validateCredentials;
			server._sercureProxyIdentity = _sercureProxyIdentity;
			server._sercureProxyPassword = _sercureProxyPassword;
			server._sercureProxyUrl = _sercureProxyUrl;
			server._sercureProxyUploadInterval = _sercureProxyUploadInterval;
			server._sercureProxyRunUploadDelay = _sercureProxyRunUploadDelay;
			server._secureProxyDownloadInterval = _secureProxyDownloadInterval;
			server._secureProxyTimeout = _secureProxyTimeout;
			if (_directives != null)
			{
				// new ArrayList(_directives) copies the element references into a fresh list.
				// Adding or removing directives on either side is independent, but both lists
				// share the same ZipDirective objects.
				server._directives = new ArrayList(_directives);
			}
			else
			{
				server._directives = null;
			}
			server._CaptureServerName = _CaptureServerName;
			server._uploadItemCount = _uploadItemCount;
			server._cacheLife = _cacheLife;
			server._uploadGrayscale = _uploadGrayscale;

			return server;

		}
		#endregion Cloning Support

		#region New Cache aging controls
		/// <summary>
		/// Backed by _cacheLife, default 30, which is separate from ObjectCacheTimeInSeconds.
		/// </summary>
		public int CacheLife
		{
			get
			{ return _cacheLife; }
			set
			{ _cacheLife = value; }
		}
		#endregion

		public bool UploadGrayscale
		{
			get
			{return _uploadGrayscale;}
			set
			{_uploadGrayscale = value;}			
		}
	}
}
