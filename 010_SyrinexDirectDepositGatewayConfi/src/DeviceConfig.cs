/*
 * Groups a device's amount recognition settings, its list of capture error messages and an
 * endorsement image template, and makes deep copies of them. The constructor fills each with a new
 * default object. Clone rebuilds all three, so the copy shares none of them with the source.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Syrinex.Direct.Configuration;
using Syrinex.Direct.Utility;
using Syrinex.Imaging;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    [Serializable]
    [XmlType(Namespace = "http://schemas.solnero.com/direct/depositgateway/config")]
    public class DeviceConfig : XmlExtendable
    {
        #region " Data Members "

        private AmountRecognitionConfiguration _amountRecoCfg;

        private List<CaptureError> _captureErrors;

        private ImageTemplate _BOFDimageTemplate;
        #endregion Data Members

        public DeviceConfig()
        {
            _amountRecoCfg = new AmountRecognitionConfiguration();
            _captureErrors = new List<CaptureError>();
            _BOFDimageTemplate = new ImageTemplate();
        }

        #region " Properties "

        public AmountRecognitionConfiguration CARConfig
        {
            get { return _amountRecoCfg; }
            set { _amountRecoCfg = value; }
        }

        public List<CaptureError> CaptureErrorMessages
        {
            get { return _captureErrors; }
            set
            {
                _captureErrors = value;
            }
        }
       
        public ImageTemplate BOFDEndorsementTemplate
        {
            get { return _BOFDimageTemplate; }
            set { _BOFDimageTemplate = value; }
        }
        #endregion Properties

        #region ICloneable Members

        public object Clone()
        {
            DeviceConfig c = new DeviceConfig();
            // The settings object is cloned through ConfigurationBase. The cast back throws
            // InvalidCastException if that Clone returns a different type.
            c._amountRecoCfg = (AmountRecognitionConfiguration)((ConfigurationBase)this._amountRecoCfg).Clone();
            c._captureErrors = new List<CaptureError>();
            // Each CaptureError is cloned one by one so the two lists share no elements. A null
            // list or a null element throws NullReferenceException here.
            foreach (var elem in this._captureErrors)
            {
                c._captureErrors.Add((CaptureError)elem.Clone());
            }
            // The default template created by new DeviceConfig() is replaced by a clone of this
            // instance's template.
            c.BOFDEndorsementTemplate = (ImageTemplate)this._BOFDimageTemplate.Clone();
            return c;
        }

        #endregion ICloneable Members
    }
}
