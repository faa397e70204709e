using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Syrinex.EvvaDex;
using Syrinex.Direct.Collections;
using Syrinex.Direct.Utility;

namespace Syrinex.Direct.Client {
    public abstract class ItemAnalyzerBase {
		protected delegate void SetItemStatusDelegate(PhysicalItem item, AnalysisStatus status);
		protected delegate void UpdateItemFromAsyncResultDelegate(IAsyncResult asyncResult);

		public abstract CaptureItemAnalysis GetItemAnalysis(PhysicalItem item);
		
		public abstract IAsyncResult BeginGetItemAnalysis(PhysicalItem item, AsyncCallback callback, object asyncState);
		
		public abstract CaptureItemAnalysis EndGetItemAnalysis(IAsyncResult asyncResult);
		
		public abstract void PerformItemAnalysisAsync(CaptureRun run, PhysicalItem item);

		public event CaptureItemEventHandler ItemAnalysisCompleted;

		/// <summary>
		/// Performs an item analysis on the specified capture item.
		/// </summary>
		/// <param name="item"></param>
		public void PerformItemAnalysis(PhysicalItem item) {
			UpdateItemAnalysis(item, GetItemAnalysis(item));
		}

		/// <summary>
		/// Called when the capture item analysis has been completed.
		/// </summary>
		/// <param name="item">The capture item whose analysis has been completed.</param>
		public virtual void OnItemAnalysisCompleted(PhysicalItem item) {
			if (ItemAnalysisCompleted != null) {
				ItemAnalysisCompleted(this, new CaptureItemEventArgs(item));
			}
		}

		/// <summary>
		/// Uses the configuration information to set the status of the item's analysis.
		/// </summary>
		/// <param name="item">The item for whom the status is required.</param>
		public virtual void UpdateStatus(PhysicalItem item) {
			if (CaptureItemType.AvailableItemTypes != null) {
				CaptureItemType itemType = CaptureItemType.AvailableItemTypes[item.ItemTypeName];
				AnalysisTests validTests = 0;

				// Right now, critical errors are the only capture error that we don't
				// require recognition results for, and this is more of a patch than anything else.
				if ((item.Analysis != null) && (item.Analysis.Status == AnalysisStatus.Unknown) && (item.Analysis.CaptureErrors != null) && (item.Analysis.CaptureErrors.Count == 0)) {
					return;
				}

				if (itemType != null) {
					validTests = itemType.GetValidTests();
				}
				
				// Clears a duplicate flag raised for an item type that does not run duplicate
				// detection, so a stale flag cannot fail the item.
				if (!validTests.Has(AnalysisTests.DuplicateChequeDetection) && item.Analysis.IsDuplicate) {
					item.Analysis.IsDuplicate = false;
				}
				
				item.Analysis.Status = GetAnalysisStatusForItem(item, validTests);
			}
		}

		/// <summary>
		/// Gets the status for the analysis of the specified item.
		/// </summary>
		/// <param name="item">The capture item for whom the analysis status will be set.</param>
		/// <param name="validTests">The analyses valid for the item.</param>
		/// <returns>The analysis status of the item.</returns>
		public virtual AnalysisStatus GetAnalysisStatusForItem(PhysicalItem item, AnalysisTests validTests) {

			// Risk review has the highest precedence: an item under review reports ReviewingRisk
			// even if other checks would fail it.
			if (item.Analysis.PerformingRiskReview) {
				return AnalysisStatus.ReviewingRisk;
			}

			if (item.Analysis.RiskDetails != null && item.Analysis.RiskDetails.ReviewResults != null && item.Analysis.RiskDetails.ReviewResults.Count > 0) {
				foreach (RiskReviewResults review in item.Analysis.RiskDetails.ReviewResults) {
					// A single review with either the Failed or the Caution flag set fails the
					// whole item.
					if (review.AnalysisTestStatus.HasFlag(RiskAnalysisStatus.Failed) || review.AnalysisTestStatus.HasFlag(RiskAnalysisStatus.Caution)) {
						return AnalysisStatus.Failed;
					}
				}
			}

			// With no valid tests (for example an unknown item type), only capture errors can fail
			// the item. CaptureErrors must not be null here.
			if (validTests == AnalysisTests.Unknown && item.Analysis.CaptureErrors.Count == 0) {
				return AnalysisStatus.Passed;
			}
			
			// Specifically, caution needs to be identified here (in the analyzer) as well.
			if ((validTests.Has(AnalysisTests.DuplicateChequeDetection) && item.Analysis.IsDuplicate ||
				(validTests.Has(AnalysisTests.DuplicateChequeDetection) && item.Analysis.IsEnterpriseDuplicate()) ||
				((validTests.Has(AnalysisTests.FrontImageQualityAssurance)) && (item.Analysis.IqaResults == null || !item.Analysis.IqaResults.Passed1)) || 
				((validTests.Has(AnalysisTests.BackImageQualityAssurance)) && (item.Analysis.IqaResults == null || !item.Analysis.IqaResults.Passed2)) ||
				((item.Analysis.CaptureErrors.Count > 0 && item.Analysis.CaptureErrors.Cast<string>().ToList().Exists(e => CaptureError.AvailableErrorCodes[e] != null && CaptureError.AvailableErrorCodes[e].Visible))) ||
				item.ItemTypeName == CaptureItemType.Error.Name)) {
				return AnalysisStatus.Failed;
			}
			
			// A zero amount that failed recognition fails the item unless the user typed the
			// amount in. Any nonzero amount passes this check.
			if (validTests.Has(AnalysisTests.AmountRecognition) && item.Amount == 0) {
				if (item.Analysis.RecognitionResults == null || !item.Analysis.RecognitionResults.Passed) {
					if (!item.UserEditedAmount) {
						return AnalysisStatus.Failed;
					}
					
					return AnalysisStatus.Passed;
				}
			}

			return AnalysisStatus.Passed;
		}

		/// <summary>
		/// Updates the item analysis.
		/// </summary>
		/// <param name="item">The capture item to update.</param>
		/// <param name="itemResults">The capture item analysis which will update the item.</param>
		public virtual void UpdateItemAnalysis(PhysicalItem item, CaptureItemAnalysis itemResults) {

			if (item.Analysis != null) {
				item.Analysis.RecognitionResults = itemResults.RecognitionResults;
				
				if (itemResults.RecognitionResults != null) {
					UpdateItemFromRecoResults(item, itemResults.RecognitionResults);
				}

				// Image-quality results already on the item are kept, while recognition results
				// are always overwritten, even with null.
				if (item.Analysis.IqaResults == null) {
					item.Analysis.IqaResults = itemResults.IqaResults;
				}
				
				item.Analysis.EnterpriseDuplicate = itemResults.EnterpriseDuplicate;

				// Only a Passed or ReviewingRisk status is recalculated, so a Failed or Unknown
				// item stays as it is after new results arrive.
				if (item.Analysis.Status == AnalysisStatus.Passed || item.Analysis.Status == AnalysisStatus.ReviewingRisk) {
					UpdateStatus(item);
				}
			}
		}

		/// <summary>
		/// Updates the capture item from the recognition results.
		/// </summary>
		/// <param name="item">The capture item to update.</param>
		/// <param name="results">The recognition results used to update the item.</param>
		public static void UpdateItemFromRecoResults(PhysicalItem item, CarLarResults results) {

			// Recognition sets the amount only when the item has none. If the recognised amount is
			// unparseable or not positive, the results are marked as not passed.
			if (item.Amount <= 0) {
				if (results.Amount != null && results.Amount.Passed) {
					if (!string.IsNullOrEmpty(results.Amount.Value)) {
						try {
							item.Amount = results.Amount.ToCurrency();
						}
						catch (FormatException ex) {
							Trace.WriteLine(ex.ToString(), "Debug");
							item.Amount = 0;
						}
					}
							
					if (item.Amount <= 0) {
						results.Passed = false;
					}
				}
			}
			else {
				// An unrecognized amount is given the benefit of the doubt if the user manually
				// enters the amount and signs off on it.
				if (!item.Analysis.RecognitionResults.Passed && item.Analysis.RecognitionResults.EngineName.Equals("Unavailable")) {
					item.Analysis.RecognitionResults.Passed = true;
				}
			}

			CopyCarLarFieldsToItem(item, results, CaptureFieldDictionary.AvailableKeys);
		}

		private static void CopyCarLarFieldsToItem(PhysicalItem item, CarLarResults results, CaptureKeyCollection keys) {
			if (results.Fields.Count <= 0) {
				return;
			}

			foreach (CarLarField field in results.Fields) {
				// Manually added fields triumph over passing recognition results.
				if (field.Passed && keys[field.Name] != null && !item.AuditData.Exists(a => string.Compare(field.Name, a.FieldName, true) == 0)) {
					// The field is stored under the key's own name rather than the engine's
					// spelling.
					item.Fields[keys[field.Name].Name] = field.Value;
				}
			}
		}

		#region Completion Handlers

		/// <summary>
		/// Updates the item with the resulting capture item analysis by calling EndGetItemAnalysis.
		/// </summary>
		/// <param name="asyncResult">The ItemAsyncResult to update.</param>
		protected void UpdateItemFromAsyncResult(IAsyncResult asyncResult) {
			ItemAsyncResult asyncState = (ItemAsyncResult)asyncResult.AsyncState;
			PhysicalItem item = asyncState.Item;

			// Item events are held back while results are applied, then released together once the
			// completion event has fired.
			item.SuspendEvents();

			try {
				CaptureItemAnalysis itemResults = EndGetItemAnalysis(asyncResult);

				if (asyncState.SetResults) {
					// Updates are marshalled to the UI thread because item changes can reach
					// Windows Forms controls.
					if (ThreadHandle.InvokeRequired()) {
						ThreadHandle.Invoke(new ThreadStart(delegate {
							UpdateItemAnalysis(item, itemResults);
						}));
					}
					else {
						UpdateItemAnalysis(item, itemResults);
					}
				}
			}
			catch (Exception ex) {
				// If fetching the analysis fails, the status is recalculated from whatever the
				// item already holds. The error is logged and not rethrown.
				if (asyncState.SetStatus) {
					if (ThreadHandle.InvokeRequired()) {
						ThreadHandle.Invoke(new ThreadStart(delegate {
							UpdateStatus(item);
						}));
					}
					else {
						UpdateStatus(item);
					}
				}
				Auditor.LogError(ex);
			}

			// This runs on both the success and failure paths, so listeners are always told that
			// the analysis finished.
			OnItemAnalysisCompleted(item);
			item.ResumeEvents(true);
		}

		/// <summary>
		/// Completion handler for the EndGetItemAnalysis callback.  Mainly deals with exceptions.
		/// </summary>
		/// <param name="asyncResult">The async state of the beginning call.</param>
		protected void GetItemAnalysisDoneCallback(IAsyncResult asyncResult) {
			try {
				// This is the async callback entry point. It catches every exception so none
				// escapes onto the completing thread.
				UpdateItemFromAsyncResult(asyncResult);
			}
			catch (Exception ex) {
				Auditor.LogError(ex);
			}
		}

		/// <summary>
		/// Callback to set the status of the item.
		/// </summary>
		/// <param name="item">The item to update.</param>
		/// <param name="status">The analysis status to set the item to.</param>
		protected virtual void SetItemStatus(PhysicalItem item, AnalysisStatus status) {
			item.Analysis.Status = status;
		}

		#endregion
    }
}
