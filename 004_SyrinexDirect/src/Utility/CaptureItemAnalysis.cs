using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Syrinex.Direct.Utility
{
	/// <summary>
	/// The CaptureItemAnalysis class is used to store the results from the
	/// APA (IQA, Recognition, Duplicate, etc...)
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(Syrinex.EvvaDex.ComponentModel.UntitledExpandableObjectConverter))]
	[System.Runtime.InteropServices.ComVisible(false)]
	[XmlType(Namespace = DirectNamespace.DirectUtil)]
	public class CaptureItemAnalysis : ICloneable
	{
		#region Events

		/// <summary>
		/// Occurs when a value of a property changes.
		/// </summary>
		public event PropertyChangedEventHandler Changed;

		#endregion Events

		#region Constructors

		public CaptureItemAnalysis()
		{
		}

		public CaptureItemAnalysis(ImageQualityResults iqaResults, CarLarResults recognitionResults)
		{
			this._iqaResults = iqaResults;
			this._carlarResults = recognitionResults;
		}

		#endregion Constructors

		#region Properties

		public AnalysisStatus Status
		{
			get { return status; }
			set
			{
				status = value;
				this.OnChanged(new PropertyChangedEventArgs("Status"));
			}
		}

		public ImageQualityResults IqaResults
		{
			get { return _iqaResults; }
			set
			{
				_iqaResults = value;
				this.OnChanged(new PropertyChangedEventArgs("IqaResults"));
			}
		}

		public CarLarResults RecognitionResults
		{
			get { return _carlarResults; }
			set
			{
				_carlarResults = value;
				this.OnChanged(new PropertyChangedEventArgs("RecognitionResults"));
			}
		}

		public StringCollection CaptureErrors
		{
			get { return _captureErrors; }
		}

		public List<CaptureError> CaptureErrorList
		{
			get { return _captureErrorList; }
			set { _captureErrorList = value; }
		}

		public List<LiteCaptureError> LiteCaptureErrors
		{
			get { return _liteCaptureErrors; }
			set { _liteCaptureErrors = value; }
		}

		public bool IsDuplicate
		{
			get { return _isDuplicate; }
			set { _isDuplicate = value; }
		}

		public Guid DuplicateItemId
		{
			get { return _duplicateItemId; }
			set { _duplicateItemId = value; }
		}

		public EnterpriseDuplicateResults EnterpriseDuplicate
		{
			get;
			set;
		}

		public DreamRotation Rotation
		{
			get { return _rotation; }
			set { _rotation = value; }
		}

		[XmlIgnore]
		public PhysicalItem Parent { get; set; }

		[XmlIgnore]
		public bool PerformingRiskReview { get; set; }
		#endregion Properties

		#region Public Methods
		/// <summary>
		/// Gets all the test that have failed.
		/// </summary>
		/// <returns>The AnalysisTests enumeration of failed tests.</returns>
		public AnalysisTests GetFailures()
		{
			AnalysisTests failures = AnalysisTests.None;

			// if there was a capture error during capture
			if ((CaptureErrors.Count > 0) || (CaptureErrorList.Count > 0))
				failures |= AnalysisTests.CaptureError;

			// A missing result counts as a failure, not a pass; the same holds for IQA below.
			if (RecognitionResults == null || !RecognitionResults.Passed)
				failures |= AnalysisTests.AmountRecognition;

			if (IqaResults == null || !IqaResults.Passed1)
				failures |= AnalysisTests.Iqa1;

			if (IqaResults == null || !IqaResults.Passed2)
				failures |= AnalysisTests.Iqa2;

			// A null EnterpriseDuplicate is not a duplicate failure, matching
			// IsEnterpriseDuplicate, which treats null as not a duplicate.
			if (IsDuplicate || IsEnterpriseDuplicate())
				failures |= AnalysisTests.Duplicate;

			return failures;
		}

		/// <summary>
		/// Adds CaptureAnalysisError to CaptureErrors collection.
		/// Fires the PropertyChanged event.
		/// </summary>
		/// <param name="errorName">the error to add.</param>
		public void AddCaptureError(string errorName)
		{
			CaptureErrors.Add(errorName);
			this.OnChanged(new PropertyChangedEventArgs("CaptureErrors"));
		}

		/// <summary>
		/// Searches the CaptureErrors collecton for a defined CaptureError
		/// that has its IsCritical property set to true.
		/// </summary>
		/// <returns>True if there is at least one critical CaptureError codes in this item analysis.</returns>
		public bool HasCriticalErrors()
		{
			// Only names in CaptureErrors are checked; CaptureErrorList entries are not.
			foreach (string en in _captureErrors)
			{
				// Each name must be in AvailableErrorCodes, and that collection must be set first.
				CaptureError ce = CaptureError.AvailableErrorCodes[en];
				if (ce.IsCritical)
					return true;
			}

			return false;
		}

		public bool IsEnterpriseDuplicate()
		{
			return (EnterpriseDuplicate != null && EnterpriseDuplicate.IsDuplicate);
		}

		protected virtual void OnChanged(PropertyChangedEventArgs args)
		{
			if (Changed != null)
				Changed(this, args);
		}

		public static bool IsTestValid(PhysicalItem item, AnalysisTests test)
		{
			// Without an item every test counts as valid; an unknown item type makes every test
			// invalid.
			if (item == null)
				return true;

			CaptureItemType itemType = CaptureItemType.AvailableItemTypes[item.ItemTypeName];
			if (itemType == null)
				return false;

			return itemType.IsValidTest(test);
		}

		public RiskReviewDetails RiskDetails
		{
			get { return _riskDetails; }
			set { _riskDetails = value;
			this.OnChanged(new PropertyChangedEventArgs("RiskDetails"));
			}
		}

		#endregion Public Methods

		#region Private Fields

		private ImageQualityResults _iqaResults;
		private CarLarResults _carlarResults;
		private StringCollection _captureErrors = new StringCollection();
		private List<CaptureError> _captureErrorList = new List<CaptureError>();
		private List<LiteCaptureError> _liteCaptureErrors = new List<LiteCaptureError>();
		private bool _override;
		private bool _isDuplicate;
		private Guid _duplicateItemId = Guid.Empty;
		private DreamRotation _rotation;
		protected AnalysisStatus status = AnalysisStatus.Pending;
		private RiskReviewDetails _riskDetails = new RiskReviewDetails();
		#endregion Private Fields

		#region ICloneable Members

		/// <summary>
		/// CaptureErrorList, LiteCaptureErrors, Parent and the Changed subscribers are not copied
		/// to the clone.
		/// </summary>
		public object Clone()
		{
			CaptureItemAnalysis ana = new CaptureItemAnalysis();

			foreach (string s in this.CaptureErrors)
				ana.CaptureErrors.Add(s);

			if (this.IqaResults != null)
				ana.IqaResults = (ImageQualityResults)this.IqaResults.Clone();

			ana.IsDuplicate = this.IsDuplicate;
			ana.DuplicateItemId = this.DuplicateItemId;

			if (this.RecognitionResults != null)
				ana.RecognitionResults = (CarLarResults)this.RecognitionResults.Clone();

			ana.Rotation = this.Rotation;
			// Each setter call raises Changed on the new object, which has no subscribers yet.
			ana.Status = this.Status;

			if (this.EnterpriseDuplicate != null)
				ana.EnterpriseDuplicate = (EnterpriseDuplicateResults)this.EnterpriseDuplicate.Clone();

			// Clone Risk Details
			if (this.RiskDetails != null)
				ana.RiskDetails = (RiskReviewDetails)this.RiskDetails.Clone();

			return ana;
		}
		#endregion
	} // end CaptureItemAnalysis
} // end Syrinex.Direct.Utility namespace
