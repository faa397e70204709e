using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Drawing;
using System.IO;
using System.Diagnostics.CodeAnalysis;

using Syrinex.EvvaDex;
using Syrinex.Direct.Utility;
using Syrinex.EvvaDex.ComponentModel;

namespace Syrinex.Direct
{
	/// <summary>
	/// PhysicalItem
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(UntitledExpandableObjectConverter))]
	[XmlType(Namespace = DirectNamespace.Direct)]
	public class PhysicalItem : CaptureItemBase
	{
		#region Data

		/// <summary>
		/// The analysis
		/// </summary>
		protected CaptureItemAnalysis _analysis;

		/// <summary>
		/// True if the amount should be used to determine
		/// if this item is a reject
		/// </summary>
		static bool _amountRejectEnabled = false;

		/// <summary>
		/// Indicates if amount reject should apply to failed items only
		/// </summary>
		static bool _amountRejectOnFailedOnly = true;

		#endregion

		#region Public Property

		/// <summary>
		/// Virtual indicator of this item
		/// </summary>
		public override int IsVirtual { get; set; }

		/// <summary>
		/// True if the amount should be used to determine
		/// if this item is a reject
		/// </summary>
		public static bool AmountRejectEnabled
		{
			// These flags are static, so a change applies to every PhysicalItem in the process.
			get { return _amountRejectEnabled; }
			set { _amountRejectEnabled = value; }
		}

		/// <summary>
		/// Determines to use the amount reject in failed items only
		/// </summary>
		public static bool AmountRejectOnFailedOnly
		{
			get { return _amountRejectOnFailedOnly; }
			set { _amountRejectOnFailedOnly = value; }
		}

		public override bool IsReject
		{
			// Override base property to integrate amount reject
			get
			{
				// A pending analysis never makes the item a reject, whatever its amount or errors.
				return (Analysis.Status != AnalysisStatus.Pending &&
					(IsAmountReject || HasRejectableErrors()));
			}
		}

		/// <summary>
		/// Is the amount reject condition met
		/// </summary>
		public override bool IsAmountReject
		{
			get
			{
				// When the amount was edited by hand and rejects apply to failed items only, a
				// hand-edited amount is never an amount reject, even when it is zero.
				if (UserEditedAmount && AmountRejectOnFailedOnly)
					return false;
				if (Amount.ToDouble() == 0)
				{
					if (AmountRejectEnabled)
					{
						if (AmountRejectOnFailedOnly)
						{
							// In failed-only mode, the outcome is whatever IsTestValid reports for
							// the amount recognition test.
							return CaptureItemAnalysis.IsTestValid(this, AnalysisTests.AmountRecognition);
						}
						// With failed-only mode off, every zero amount rejects, whether or not it
						// was edited by hand.
						return true;
					}
				}
				return false;
			}
		}

		/// <summary>
		/// Tell whether the capture application attempted
		/// recognition, but it did not pass.
		/// </summary>
		public override bool CarAttemptedButFailed
		{
			get
			{
				bool isFail = false;
				if (Analysis != null &&
					Analysis.RecognitionResults != null)
				{
					// A missing analysis or missing recognition results counts as not failed.
					isFail = !Analysis.RecognitionResults.Passed;
				}
				return isFail;
			}
		}

		/// <summary>
		/// Determines if item is flaged for review.
		/// </summary>
		public override bool ReviewCar
		{
			get
			{
				bool isReview = false;
				if (Analysis != null &&
					Analysis.RecognitionResults != null &&
					Analysis.RecognitionResults.Passed)
				{
					// Only passed recognitions are checked; a score equal to the threshold is
					// still flagged, so score 40 with threshold 40 means review.
					isReview = Analysis.RecognitionResults.Score <=
						Analysis.RecognitionResults.ReviewThreshold;
				}
				return isReview;
			}
		}


		/// <summary>
		/// Determines if a critical error was detected.
		/// </summary>
		public bool IsCriticalReject
		{
			get
			{
				return Analysis.HasCriticalErrors();
			}
		}

		#endregion

		#region Private Method

		/// <summary>
		/// Parser detected unrecoverable errors
		/// </summary>
		public bool HasCaptureErrorsWhileParsing = false;

		/// <summary>
		/// Determine if there are any capture error that should tag this
		/// item as a reject.
		/// </summary>
		private bool HasRejectableErrors()
		{

			// The parser flag forces a reject before any analysis is checked.
			if (HasCaptureErrorsWhileParsing)
				return true;
			if (Analysis == null)
				return false;
			if (Analysis.CaptureErrors == null)
				return false;
			if (Analysis.CaptureErrors.Count == 0)
				return false;

			foreach (string errorCode in Analysis.CaptureErrors)
			{
				CaptureError captureError = CaptureError.AvailableErrorCodes[errorCode];
				// A code counts only if it is known, visible, names a reject key, and that key
				// exists in this item's Fields; the first such code ends the search.
				if (captureError != null &&
					string.IsNullOrEmpty(captureError.RejectKeyName) == false &&
					captureError.Visible &&
					Fields[captureError.RejectKeyName] != null)
				{
					return true;
				}
			}
			return false;
		}

		#endregion

		#region Constructors/Destructors

		/// <summary>
		/// Default ctor
		/// </summary>
		public PhysicalItem()
		{
			Analysis = new CaptureItemAnalysis();
		}

		/// <summary>
		/// Constructor with id
		/// </summary>
		public PhysicalItem(Guid id) : this()
		{
			Id = id;
		}

		/// <summary>
		/// Constructor with amount type
		/// This ensures that the amount property is not inialized
		/// to zero, which sets the item pending that can only
		/// be counted, not failed
		/// </summary>
		/// <param name="type">The preset amount type of this item</param>
		public PhysicalItem(AmountType type)
			: this()
		{
			_amountType = type;
		}


		/// <summary>
		/// Constructor with id and amount type
		/// </summary>
		public PhysicalItem(Guid id, AmountType type)
			: this(id)
		{
			_amountType = type;
		}

		#endregion

		#region Public Methods

		#region Properties

		#region Public

		/// <summary>
		/// Analysis of capture results for this item
		/// </summary>
		public CaptureItemAnalysis Analysis
		{
			get
			{
				// Parent is set again on every read, so an analysis reached through this item
				// always points back to it.
				if (_analysis != null)
					_analysis.Parent = this;
				return _analysis;
			}
			set
			{
				// Rejecting null here keeps Analysis non-null once the constructor has assigned
				// it.
				if (value == null)
					throw new ArgumentException("Cannot be null.", "Analysis");
				CaptureItemAnalysis oldAnalysis = _analysis;
				_analysis = value;
				_analysis.Parent = this;
				// Recognition fills in the amount only when it passed, and UpdateAmount itself
				// leaves any nonzero amount alone.
				if (_analysis.RecognitionResults != null &&
					_analysis.RecognitionResults.Passed)
					UpdateAmount();
				_analysis.Changed +=
					new PropertyChangedEventHandler(_analysis_Changed);
				OnPropertyChanged("Analysis",
					oldAnalysis, value);
			}
		}
		#endregion // Public
		#endregion // Properties

		#region Images

		/// <summary>
		/// Get the underlying image represented by this item. Each derived
		/// doc class will pull its image from what ever source it wants. Perhaps it pulls
		/// it from a file location, a database, etc... It's up to the
		/// specific document class to determine the source of the image
		/// and if it needs to go to a network in which case it should be
		/// done much like the GetImagesBytes version of this method.
		///
		/// This code will give a doc class the ability to make a network call in a
		/// background thread.
		///
		/// Example:
		///		Get the front and back of a check.
		///
		/// Derived Check
		/// --------------
		/// public override byte[] GetImageBytes ()
		/// {
		///		return CaptureItem.GetImageBytes (ImageType.Front);
		/// }
		///
		/// public override Image GetImage ()
		/// {
		///		return CaptureItem.GetImage (ImageType.Front);
		/// }
		///
		/// If ImageChecker decieds multiple images are to be acquired at once,
		///		ImageChecker will call the PrefetchImages below which in with
		///		will call IDocImageProvider.GetImages where IDocImageProvider is of
		///		type PhysicalItem we are talking about here.
		///
		/// Derived Check
		/// --------------
		/// public override byte[][] GetImagesBytes (ImageType[] images)
		/// {
		///		// Here we may need to ensure the requested images are in fact
		/// 	// proper values in images.
		///
		///		// We are taking a list of ItemImageType's here that is of types
		///		// of which ItemImageType.Front and ItemImageType.Rear represent.
		///
		///		return PageAdapterFactory.CreatePageAdapter(this).GetImagesBytes(images);
		///		// This most likely will return a byte[][]. In some cases however,
		///		// the byte[][] may be empty even if that is the case.
		/// }
		///
		/// At this time, we do not have a Image GetImages version yet cause
		///	  the GetImage is no longer needed.
		/// </summary>
		public override Image GetImage(ImageType type)
		{
			byte[] bytes = GetImageBytes(type);
			// An empty array gets past this check, then fails to decode and ends up as null below.
			if (bytes != null)
			{
				try
				{
					// The stream is left open because an Image made by FromStream needs its stream
					// for as long as the image is used.
					Stream memoryStream = new MemoryStream(bytes);
					return Image.FromStream(memoryStream);
				}
				catch { }
			}
			return null;
		}

		/// <summary>
		/// This version of GetImage asks the DocImagePrivider
		/// for the image bytes.
		///
		/// This derived class will allow the developer to
		/// override this to customize the modification or
		/// to laod the data from an external source.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
		public override byte[] GetImageBytes(ImageType type)
		{
			if (ImageProvider != null)
				return ImageProvider.GetImageBytes(type, this);
			// With no provider the result is an empty array, never null.
			return new byte[0];
		}
		#endregion

		#region Methods

		#region Public

		/// <summary>
		/// Counterpart of GetImage; this implementation does not store anything.
		/// </summary>
		/// <param name="bytes">Byte array representing image</param>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
		public void SetImage(byte[] bytes, ImageType type)
		{
		}
		#endregion

		#region Private
		/// <summary>
		/// Update the STATUS field automatically.
		/// </summary>
		private void UpdateStatus()
		{
			if (Analysis == null ||
				Analysis.IqaResults == null ||
				Analysis.RecognitionResults == null)
			{
				Analysis.Status = AnalysisStatus.Pending;
				return; // Don't modify
			}
			if (Analysis.RecognitionResults != null &&
				Analysis.RecognitionResults.Passed &&
				Analysis.IqaResults.Iqa1 == 0 &&
				Analysis.CaptureErrors.Count == 0)
			{

				Analysis.Status = AnalysisStatus.Passed;
			}
			else
			{
				Analysis.Status = AnalysisStatus.Failed;
			}
		}

		private void UpdateAmount()
		{
			// Only a zero amount is replaced, so a keyed or copied amount survives a new analysis.
			if (Amount != 0)
				return; //only override the amount if it is 0 (un-intialized).

			if (Analysis != null &&
				Analysis.RecognitionResults != null &&
				Analysis.RecognitionResults.Amount != null)
			{
				try
				{
					this.Amount = Analysis.RecognitionResults.Amount.ToCurrency();
				}
				catch (Exception)
				{
					// A recognized amount that cannot be converted leaves the amount at zero,
					// which can then make the item an amount reject.
					this.Amount = new Currency(0);
				}
			}
			else
			{
				this.Amount = new Currency(0);
			}
		}
		#endregion

		#endregion

		#region Event Handlers
		/// <summary>
		/// Event handler to tell the Page that the Analysis has been changed.
		/// </summary>
		void _analysis_Changed(object sender, PropertyChangedEventArgs e)
		{
			// Any change inside the analysis is raised as an "Analysis" change without old or new
			// values.
			OnPropertyChanged("Analysis", null, null);
		}
		#endregion

		#region Inherited Methods

		/// <summary>
		/// Clone ourselves and return a new PhysicalItem.
		/// </summary>
		/// <returns>PhysicalItem</returns>
		public override object Clone()
		{
			PhysicalItem newItem = new PhysicalItem();
			CopyTo(this, newItem);
			// The analysis is cloned rather than shared, and assigning it through the setter links
			// the copy's parent and change handler to the new item.
			newItem.Analysis = (CaptureItemAnalysis)Analysis.Clone();
			return newItem;
		}

		/// <summary>
		/// Convert to a virtual item by copying the data into another item
		/// </summary>
		public VirtualItem ConvertToVirtual()
		{
			VirtualItem item = new VirtualItem();
			CopyTo(this, item);
			return item;
		}
		#endregion

		#endregion
	}
}
