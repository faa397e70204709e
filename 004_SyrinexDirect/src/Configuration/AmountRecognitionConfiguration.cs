namespace Syrinex.Direct.Configuration
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Configuration;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Xml;
    using System.Xml.Serialization;
    using Syrinex.EvvaDex.ComponentModel;
    using Syrinex.Direct.Utility;
    using System.Diagnostics;
    /// <summary>
    /// Serializable object representation of recognition xml.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.depositgateway.example/direct/depositgateway/config")]
    public class AmountRecognitionTheshold
    {
        #region Variables and Properties

        private string _name;

        /// <summary>
        /// Name of the entity to which the <see cref="Threshold"/> pertains (i.e. "*" for Default, a CustomerID, or a CustomerAccountID).
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        private int _threshold;

        /// <summary>
        /// The Amount Recognition confidence level below which items will be routed to exceptions.
        /// </summary>
        public int Threshold
        {
            get { return _threshold; }
            set { _threshold = value; }
        }

        /// <summary>
        /// The Amount Recognition confidence level below which items will flagged for review.
        /// </summary>
        public int ReviewThreshold { get; set; }
        #endregion
    }

	/// <summary>
	/// Provides custom configuration for amount recognition.
	/// </summary>
    [Serializable]
    [ComVisible(false)]
    [TypeConverter(typeof(UntitledExpandableObjectConverter))]
    [XmlType(Namespace = "http://schemas.depositgateway.example/direct/depositgateway/config")]
    [DebuggerDisplay("ServerName = {ServerName}, Port = {Port}, Enabled = {Enabled}, UserName = {UserName}")]
    public class AmountRecognitionConfiguration : ConfigurationBase, IConfigurationSectionHandler
	{
		private static string _fileName = "AmountRecognitionConfiguration.Xml";

		/// <summary>
		/// Initializes a new instance of the <see cref="AmountRecognitionConfiguration"/> class.
		/// </summary>
		public AmountRecognitionConfiguration()
		{
		    // Every new instance, including ones built by the XML serializer and by Clone, starts
		    // with RunAt set to Server until a loaded value overrides it.
		    RunAt = EngineLocation.Server;
		}

        static AmountRecognitionConfiguration()
        {
            // Built once per process in the static constructor; callers share this single
            // instance, so changing its properties affects every user of Default.
            Default = new AmountRecognitionConfiguration()
            {
                ServerName = "localhost",
                IxvivikVersion = "6.23",
                Port = 6000,
                Enabled = true,

            };
        }
        /// <summary>
		/// Configuration custom config handler.
		/// </summary>
        /// <param name="parent"></param>
        /// <param name="configContext"></param>
        /// <param name="section"></param>
		/// <returns></returns>
		object IConfigurationSectionHandler.Create(object parent, object configContext, XmlNode section)
		{
			// The whole section element, including its own tag, is deserialized, so the section's
			// root name and namespace must match what the serializer expects for this type.
			using (StringReader reader = new StringReader(section.OuterXml))
			{
				// A new serializer is created on every call to Create.
				XmlSerializer serializer = new XmlSerializer(typeof(AmountRecognitionConfiguration));
				
				AmountRecognitionConfiguration config = (AmountRecognitionConfiguration)serializer.Deserialize(reader);

				return config;
			}
		}

		private int _port = 0;
		private int _failureThreshold = 0;
		private string _engine = String.Empty;
		private string _userName = "syrinex";
		private string _pwd = "<amount-recognition-password>";
		private string _version = String.Empty;
		private bool _enabled = true;
	    private int _timeout = 300000;
		private string _profileName = string.Empty;
        private StringCollection _micrFields = new StringCollection();
        private List<AmountRecognitionTheshold> _thresholds = new List<AmountRecognitionTheshold>();

		/// <summary>
		/// Gets the default configuration.
		/// </summary>
        public static AmountRecognitionConfiguration Default { get; private set; }

        /// <summary>
        /// Gets a READ ONLY collection of threshold overrides.
        /// </summary>
        public List<AmountRecognitionTheshold> Thresholds
        {
            get { return _thresholds; }
        }

        /// <summary>
        /// Gets a READ ONLY collection of micr locations.
        /// </summary>
        public StringCollection MicrFields
        {
            get { return _micrFields; }
        }
        
        /// <summary>
		/// Enabled.
		/// </summary>
		[XmlAttribute("enabled")]
		public bool Enabled
		{
			get { return _enabled; }
			set { _enabled = value; }
		}

		/// <summary>
		/// Server name.
		/// </summary>
		public string ServerName
		{
			get { return _engine; }
			set { _engine = value; }
		}

		/// <summary>
		/// Port.
		/// </summary>
		public int Port
		{
			get { return _port; }
			set { _port = value; }
		}

		/// <summary>
		/// User name.
		/// </summary>
		public string UserName
		{
			get { return _userName; }
			set { _userName = value; }
		}

        /// <summary>
        /// Password.
        /// </summary>
        public string Password
        {
            get { return _pwd; }
            set { _pwd = value; }
        }

        /// <summary>
        /// Version (6.23).
        /// </summary>
        public string IxvivikVersion
		{
			get { return _version; }
			set { _version = value; }
		}

		/// <summary>
		/// DMRC Profile Name.
		/// </summary>
		public string ProfileName
		{
			get { return _profileName; }
			set { _profileName = value; }
		}

		/// <summary>
		/// Confidence level below which items will be routed to exceptions.
		/// </summary>
		public int FailureThreshold
		{
			get { return _failureThreshold; }
			set { _failureThreshold = value; }
		}

		/// <summary>
		/// Confidence level below which items will be flagged for review.
		/// </summary>
		public int ReviewThreshold { get; set; }

        /// <summary>
        /// The maximum time to wait for a connection or before timing out.
        /// </summary>
        public int TimeOut
        {
            get { return _timeout; }
            set
            {
                _timeout = value;
                Trace.WriteLine("CARLAR timeout setting to " + _timeout);
            }
        }

        /// <summary>
        /// Determines whether or not Amount Recognition will run on the server
        /// or on the client.
        /// </summary>
	    public EngineLocation RunAt { get; set; }

        /// <summary>
        /// Enum used to specify where Amount Recognition should be run 
        /// </summary>
        [Flags]
        public enum EngineLocation
	    {
	        Server = 1,
            /// <summary>
            /// Server is 1, Client is 2, ServerCARAggregationService is 3 (Server and Client bits
            /// together) and ClientCARAggregationService is 4; a flag test for Client therefore
            /// also matches ServerCARAggregationService.
            /// </summary>
            Client = 1 << 1,
            // ReSharper disable once InconsistentNaming
            ServerCARAggregationService = Server | (1 << 1),
            // ReSharper disable once InconsistentNaming
            ClientCARAggregationService = 1 << 2,
            Local = Client,
            LocalToAggregationService = ClientCARAggregationService,
	    }

        /// <summary>
        /// Creates a clone of the <see cref="AmountRecognitionConfiguration"/> object suitable 
        /// for serialization.
        /// </summary>
        /// <returns></returns>
		public override object Clone()
		{
			// The clone copies server, port, credentials, version, enabled, failure threshold,
			// profile name, review threshold, timeout, RunAt, MICR fields and thresholds.
			AmountRecognitionConfiguration clone = new AmountRecognitionConfiguration();

			clone._engine = _engine;
			clone._port = _port;
			clone._userName = _userName;
			clone._pwd = _pwd;
			clone._version = _version;
			clone._enabled = _enabled;
			clone._failureThreshold = _failureThreshold;
			clone._profileName = _profileName;
			clone.ReviewThreshold = ReviewThreshold;
			clone._timeout = _timeout;
			clone.RunAt = RunAt;
            // A fresh collection is built so adding fields to the clone does not change the
            // original's list.
            clone._micrFields = new StringCollection();
            foreach (string field in _micrFields)
            {
                clone._micrFields.Add(field);
            }

            foreach (AmountRecognitionTheshold theshold in _thresholds)
		    {
                // Each threshold is copied into a new object with its Name, Threshold and
                // ReviewThreshold.
                AmountRecognitionTheshold cloneThreshold = new AmountRecognitionTheshold();
                cloneThreshold.Name = theshold.Name;
                cloneThreshold.Threshold = theshold.Threshold;
                cloneThreshold.ReviewThreshold = theshold.ReviewThreshold;
                clone.Thresholds.Add(cloneThreshold);
		    }
			return clone;
		}

        /// <summary>
        /// <see cref="DefaultFileName"/>.
        /// </summary>
        [Browsable(false)]
		[XmlIgnore]
		public override string DefaultFileName
		{
			get { return _fileName; }
		}

        /// <summary>
        /// The <see cref="Default"/> Microfields
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
		public static List<string> DefaultMicrFields
        {
            get
            {
                // A new list is returned on each access, so callers may modify it without
                // affecting later reads.
                return new List<string>
                {
                    "RoutingNumber",
                    "MicrOnUsC",
                    "MicrAuxOnUs",
                    "MicrOnUsA"
		            };
            }
        }
	}
}
