/*
 * Holds three agent timings, an interval, a run delay and a health-check interval, which default
 * to 10, 15 and 15 minutes, and makes them XML serializable through XmlTimeSpan. Each TimeSpan
 * property is written as an XmlTimeSpan element. That element's timespan attribute holds an XML
 * Schema duration string, which SoapDuration produces and parses. Implicit conversions move values
 * between TimeSpan and XmlTimeSpan in both directions.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Syrinex.Direct.Configuration;
using System.Runtime.Remoting.Metadata.W3cXsd2001;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    [Serializable]
    [XmlType(Namespace = "http://schemas.solnero.com/direct/depositgateway/config")]
    public class ClientAgentSettings : ConfigurationObjectBase, IClientAgentConfiguration
    {
        private TimeSpan _interval = TimeSpan.FromMinutes(10);
        private TimeSpan _runDelay = TimeSpan.FromMinutes(15);
        private TimeSpan _healthCheckInterval = TimeSpan.FromMinutes(15);

        public ClientAgentSettings()
            : base()
        {
        }

        /// <summary>
        /// Get or set interval
        /// </summary>
        [XmlElement(Type = typeof(XmlTimeSpan))]
        public TimeSpan Interval
        {
           
            get { return _interval; }
            set
            {
                _interval = value;
            }
            
        }

        /// <summary>
        /// Gets or sets run delay
        /// </summary>
        [XmlElement(Type = typeof(XmlTimeSpan))]
        public TimeSpan RunDelay
        {

            get { return _runDelay; }
            set
            {
                _runDelay = value;
            }

        }

        /// <summary>
        /// Gets or sets the amount of time between runs of the health check thread.
        /// </summary>
        [XmlElement(Type = typeof(XmlTimeSpan))]
        public TimeSpan HealthCheckInterval
        {

            get { return _healthCheckInterval; }
            set
            {
                _healthCheckInterval = value;
            }

        }

    }

    public class XmlTimeSpan 
    {        
        /// <summary>
        /// Value carries XmlIgnore, so the only thing written to XML is the string attribute below.
        /// </summary>
        [XmlIgnore]
        public TimeSpan Value { get; set; }

        /// <summary>
        /// Browsable(false) hides the string form from property grids. The getter and setter
        /// convert through SoapDuration, so the attribute holds a duration string rather than a
        /// tick count.
        /// </summary>
        [Browsable(false), XmlAttribute("timespan")]
         public string TimeSpanString //Note that the property here is of data type string!
         {
             get { return SoapDuration.ToString(Value); }
             set {Value = SoapDuration.Parse(value); }
         }


        /// <summary>
        /// Converting a null XmlTimeSpan throws, because its Value is read unconditionally.
        /// </summary>
        public static implicit operator TimeSpan(XmlTimeSpan t)
        {
            return t.Value;
        }

        public static implicit operator XmlTimeSpan(TimeSpan t)
        {
            return new XmlTimeSpan() { Value = t };
        }
    }
}
