/*
 * Holds image quality analysis settings: an on/off switch, two sets of result codes to ignore, two
 * failure thresholds, a threshold collection and a list of weights. All of them are
 * XML-serializable, and ImageQualityAnalysisConfiguration.Xml is the default file name. Clone
 * builds a new instance and copies each setting into it.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Web;
using System.Xml;
using System.Xml.Serialization;
using Syrinex.Direct.Collections;
using Syrinex.EvvaDex.ComponentModel;
using Syrinex.Direct.Utility;

namespace Syrinex.Direct.Configuration {
	[Serializable, ComVisible(false)]
	[TypeConverter(typeof(UntitledExpandableObjectConverter))]
	public class ImageQualityAnalysisConfiguration : ConfigurationBase {
		
		private static string _fileName = "ImageQualityAnalysisConfiguration.Xml";

		public ImageQualityAnalysisConfiguration() : base () {
		}

		#region Private Members
		private bool			                    _enabled = true;
		private ImageQualityResults1		        _ignoreIqa1;
		private ImageQualityResults2		        _ignoreIqa2;
		private IqaThresholdCollection              _iqaThresholds = new IqaThresholdCollection();
		private int				                    _failureThreshold1;
		private int				                    _failureThreshold2;
		private ArrayList						    _iqaWeights = new ArrayList();
		#endregion

		#region	Public Properties

		/// <summary>
		/// Serialized as the enabled attribute rather than as a child element. Analysis is on by
		/// default.
		/// </summary>
		[XmlAttribute("enabled")]
		public bool Enabled { get { return _enabled;  } set { _enabled = value; } }

		public ImageQualityResults1 IgnoreErrorCodes1 	{ get { return _ignoreIqa1; } set { _ignoreIqa1 = value; } }

		public ImageQualityResults2 IgnoreErrorCodes2 	{ get { return _ignoreIqa2;	}	set { _ignoreIqa2 = value; } }

		/// <summary>
		/// The setter turns null into a fresh empty collection, so the getter never returns null
		/// and Clone can iterate it.
		/// </summary>
		[XmlArray("IqaThresholds"),	XmlArrayItem(typeof(IqaThreshold))]
        public IqaThresholdCollection IqaThresholds { 
            get { return _iqaThresholds; }
            set {
                if(value == null) {
                    _iqaThresholds = new IqaThresholdCollection();
                    return;
                }
                _iqaThresholds = value;
            }
        }

		public int FailureThreshold1 { get { return _failureThreshold1; } set { _failureThreshold1 = value; } }

		public int FailureThreshold2 { get { return _failureThreshold2; }	set { _failureThreshold2 = value; } }
        
		/// <summary>
		/// The two XmlArrayItem attributes let the serializer read and write both Iqa1Weight and
		/// Iqa2Weight elements in the same list. Unlike IqaThresholds, the setter stores null as
		/// given.
		/// </summary>
		[XmlArrayItem(typeof(Iqa1Weight)), XmlArrayItem(typeof(Iqa2Weight))]
		public ArrayList IqaWeights {
			get { return _iqaWeights; }
			set { _iqaWeights = value;}
		}

		/// <summary>
		/// Creates a clone of this ImageQualityAnalysisConfiguration.
		/// </summary>
		/// <returns>The cloned ImageQualityAnalysisConfiguration.</returns>
		public override object Clone() {
			ImageQualityAnalysisConfiguration copy = new ImageQualityAnalysisConfiguration();
			copy._enabled = this._enabled;
			copy._ignoreIqa1 = this._ignoreIqa1;
			copy._ignoreIqa2 = _ignoreIqa2;
			copy._failureThreshold1 = this._failureThreshold1;
			copy._failureThreshold2 = this._failureThreshold2;
			// The copy gets its own threshold collection, but the IqaThreshold objects in it are
			// the same instances as in the original.
			foreach (IqaThreshold threshold in this._iqaThresholds)
				copy._iqaThresholds.Add(threshold);
			// ArrayList.Clone is shallow: the copy has its own list, which holds the same weight
			// objects.
			copy.IqaWeights = (ArrayList)this.IqaWeights.Clone();
			return copy;
		}

		[Browsable(false),XmlIgnore]
		public override string DefaultFileName { get { return _fileName; } }
		#endregion
	}
}
