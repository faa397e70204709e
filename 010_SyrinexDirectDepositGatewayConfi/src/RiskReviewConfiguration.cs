/*
 * Holds one risk-review rule for an institution: a name, a capture item type name, a Currency
 * amount threshold, a RiskAnalysisType test, the test's inputs as one string, and an ObjectState.
 * Each exposed property only reads and writes its field.
 */
using System;
using System.Xml.Serialization;
using System.Diagnostics.CodeAnalysis;
using Syrinex.Direct.Utility;
using Syrinex.EvvaDex;
using System.Collections.Generic;
using Syrinex.Direct;

namespace Syrinex.Direct.DepositGateway.Configuration
{   
    [Serializable()]
    [XmlType(Namespace = "http://schemas.depositgateway.example/direct/depositgateway/config")]
    public class RiskReviewConfiguration
    {
        /// <summary>
        /// Ids start as Guid.Empty and names as string.Empty, so these members are never null on a
        /// fresh instance.
        /// </summary>
        private Guid _riskReviewConfigurationId = Guid.Empty;
        private Guid _institutionId = Guid.Empty;
        private string _riskReviewConfigurationName = string.Empty;
        private string _captureItemTypeName = string.Empty;
        /// <summary>
        /// No constructor sets the threshold or the test, so both start at their types' default
        /// values.
        /// </summary>
        private Currency _amountThreshold;
        private RiskAnalysisType _analysisTest;
        /// <summary>
        /// The inputs are exposed only as this single string; nothing in this class parses or
        /// splits it.
        /// </summary>
        private string _analysisTestInputs = string.Empty;
        private List<NameValuePair> _analysisTestInputList;
        private ObjectState _state;

        public RiskReviewConfiguration() { }

        
        public Guid RiskReviewConfigurationId
        {
            get
            {
                return _riskReviewConfigurationId;
            }
            set
            {
                _riskReviewConfigurationId = value;
            }
        }

        public Guid InstitutionId
        {
            get
            {
                return _institutionId;
            }
            set
            {
                _institutionId = value;
            }
        }

        public string RiskReviewConfigurationName
        {
            get
            {
                return _riskReviewConfigurationName;
            }
            set
            {
                _riskReviewConfigurationName = value;
            }
        }

        public string CaptureItemTypeName
        {
            get 
            {
                return _captureItemTypeName;
            }
            set
            {
                _captureItemTypeName = value;
            }
        }

        public Currency AmountThreshold
        {
            get
            {
                return _amountThreshold;
            }
            set
            {
                _amountThreshold = value;
            }
        }

        public RiskAnalysisType AnalysisTest
        {
            get
            {
                return _analysisTest;
            }
            set
            {
                _analysisTest = value;
            }
        }

        public string AnalysisTestInputs
        {
            get
            {
                return _analysisTestInputs;
            }
            set
            {
                _analysisTestInputs = value;
            }
        }

        /// <summary>
        /// Unlike PayeeEndorsement.State, this property has no XmlIgnore, so XmlSerializer writes
        /// it along with the other public properties.
        /// </summary>
        public ObjectState State
        {
            get
            {
                return _state;
            }
            set
            {
                _state = value;
            }        
        }
    }
}
