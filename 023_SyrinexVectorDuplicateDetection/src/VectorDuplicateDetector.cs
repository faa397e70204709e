/*
 * Wraps a native duplicate-detection context handle. Initialize creates the context and retries
 * connecting to the configured server until it gets OK or the timeout passes. SendRequest flattens
 * a DuplicateRequest into one native call, and GetResult and GetResults poll for responses and
 * copy native string buffers into DuplicateResponse objects. The status codes from the initialize,
 * send, result and destroy calls are each raised through RequestCompleted. Initialize must run
 * before sending or reading, and Dispose or the finalizer destroys the shared Context and resets
 * it to zero.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Text;
using System.Threading;
using Syrinex.VectorDuplicateDetection.Interop;

namespace Syrinex.VectorDuplicateDetection
{
	public class VectorDuplicateDetector :  IVectorDuplicateDetector, IDisposable
	{
		#region Constants / Data Members
		private const int NUM_RETRYS = 1000;
		/// <summary>
		/// Pause between initialization attempts, and after each NO_DATA_AVAILABLE reply in
		/// GetResult.
		/// </summary>
		private const int TIME_BETWEEN_RETRYS_MS = 100;

		/// <summary>
		/// Native handle; zero means it was never created or has been destroyed, which is what
		/// IsDisposed reports.
		/// </summary>
		private IntPtr Context = IntPtr.Zero;

		#endregion

		#region Constructors / Destructors

		public VectorDuplicateDetector() { }

		public VectorDuplicateDetector(VectorDuplicateServerConfiguration config)
		{
			Configuration = config;
		}

		/// <summary>
		/// Releases the native context if Dispose was never called.
		/// </summary>
		~VectorDuplicateDetector()
		{
			Dispose(false);
		}
		#endregion
		#region Properties(s)
		public VectorDuplicateServerConfiguration Configuration { get; set; }

		#endregion
		#region Event Support

		/// <summary>
		/// Does nothing when there are no subscribers.
		/// </summary>
		private void OnRequestCompleted(VectorStatusCodes code)
		{
			if (RequestCompleted != null)
			{
				RequestCompleted(this, new VectorRequestArgs { Status = code});
			}
		}

		public event EventHandler<VectorRequestArgs> RequestCompleted;

		#endregion

		#region Public Method(s)

		/// <summary>
		/// At least one attempt always runs because the deadline is checked after each try. With a
		/// 5-second RequestTimeout, failed attempts repeat about every 100 ms until the deadline
		/// passes, then TimeoutException is thrown. Subscribers see every failed status along the
		/// way.
		/// </summary>
		public void Initialize()
		{
			if(Configuration == null)
			{
				throw new NullReferenceException("Configuration cannot be null.");
			}

			// The context is created once, and every retry below reuses it.
			Context = NativeMethods.CreateDupDetectContext();

			DateTime end = DateTime.Now + Configuration.RequestTimeout;

			while (true)
			{
				VectorStatusCodes code = (VectorStatusCodes)NativeMethods.InitializeDupDetect(Context, Configuration.ServerName,
					Configuration.Port);

				OnRequestCompleted(code);

				if (code == VectorStatusCodes.OK)
				{
					break;
				}

				if (DateTime.Now > end)
				{
					throw new TimeoutException("Cannot initialize Server in the allotted time period " + Configuration.RequestTimeout.ToString());
				}

				Thread.Sleep(TIME_BETWEEN_RETRYS_MS); 
			}
		}

		/// <summary>
		/// Boolean flags become 1 or 0, the date is formatted as yyyyMMdd, and two positional
		/// arguments are passed as empty strings.
		/// </summary>
		public VectorStatusCodes SendRequest(DuplicateRequest request)
		{
			
			var code = (VectorStatusCodes)NativeMethods.SendItemImmediateDupTest(Context,
				request.MatchingFields.Amount, request.MatchingFields.TranCode,
				request.MatchingFields.Account, "",
				request.MatchingFields.TransRouting, "",
				request.MatchingFields.Serial, request.Date.ToString("yyyyMMdd"),
				request.MatchingFields.Sequence, request.MatchingFields.AlternativeField,
				request.OptionalFields.UnMatchedAlternativeField,
				request.OptionalFields.SiteId, (int)request.Insert,
				request.Ignore ? 1 : 0, request.MatchingFields.IgnoreSequence ? 1 : 0,
				request.Review ? 1 : 0, request.OptionalFields.Pocket,
				request.OptionalFields.Bank, (uint)request.ItemType, request.ItemSource, request.Worksource,
				(uint)(request.DoNotOverWrite ? 1 : 0), request.OptionalFields.Institution);
			OnRequestCompleted(code);
			return code;
			
		}

		public IEnumerable<VectorStatusCodes> SendRequests(IEnumerable<DuplicateRequest> requests)
		{
			
			// ToList sends every request immediately instead of deferring the calls until the
			// result is enumerated.
			return  (from request in requests select SendRequest(request)).ToList();
		}

		/// <summary>
		/// Lazy: each GetResult call runs only as the caller enumerates. Entries can be null, since
		/// each call makes just one attempt.
		/// </summary>
		public IEnumerable<DuplicateResponse> GetResults(int itemsRequested)
		{
			for (int i = 0; i < itemsRequested; ++i)
			{
				DuplicateResponse response = GetResult();

				yield return response;
			}
		}



		public DuplicateResponse GetResult()
		{
			return GetResult(0);
		}

		/// <summary>
		/// retryCount counts extra attempts, so 0 gives one try and 3 gives up to four. Only
		/// NO_DATA_AVAILABLE waits before retrying; other failure codes retry at once. Returns null
		/// if no attempt returned OK.
		/// </summary>
		public DuplicateResponse GetResult(int retryCount)
		{
			DuplicateResponse result = null;

			for (int i = 0; i <= retryCount; ++i)
			{
				int isDuplicate;
				int reviewed;
				int status;
				int jobRejected;

				// The native call writes into these buffers, and each holds up to its capacity of
				// 50.
				var epcBuilder = new StringBuilder { Capacity = 50 };
				var duplicateDateBuilder = new StringBuilder { Capacity = 50 };
				var duplicateSeqBuilder = new StringBuilder { Capacity = 50 };
				var duplicateAltBuilder = new StringBuilder { Capacity = 50 };
				var operatorIdAssigned = new StringBuilder { Capacity = 50 };
				var submittedDateBuilder = new StringBuilder { Capacity = 50 };
				var submittedSeqBuilder = new StringBuilder { Capacity = 50 };
				var submittedAltBuilder = new StringBuilder { Capacity = 50 };

				VectorStatusCodes code = (VectorStatusCodes)NativeMethods.GetDupDetResults(Context, 
					out isDuplicate, out status, epcBuilder, out reviewed,
					duplicateDateBuilder, duplicateSeqBuilder, submittedDateBuilder,
					submittedSeqBuilder, duplicateAltBuilder,
					operatorIdAssigned, out jobRejected, submittedAltBuilder);

				OnRequestCompleted(code);
				if (code == VectorStatusCodes.OK)
				{
					var duplicateItem = new ItemProperties
					{
						Date = duplicateDateBuilder.ToString(),
						Sequence = duplicateSeqBuilder.ToString(),
						UnmatchedAlternativeField = duplicateAltBuilder.ToString()
					};

					var submittedItem = new ItemProperties
					{
						Date = submittedDateBuilder.ToString(),
						Sequence = submittedSeqBuilder.ToString(),
						UnmatchedAlternativeField = submittedAltBuilder.ToString()
					};
					result = new DuplicateResponse
					{
						IsDuplicate = isDuplicate == 1,
						DbStatus = status,
						EPC = epcBuilder.ToString(),
						Reviewed = reviewed == 1,
						OpperatorId = operatorIdAssigned.ToString(),
						JobRejected = jobRejected,
						DuplicateItem = duplicateItem,
						SubmittedItem = submittedItem

					};

				  break;
				}
				if (code == VectorStatusCodes.NO_DATA_AVAILABLE)
				{
					Thread.Sleep(TIME_BETWEEN_RETRYS_MS);
				}
			}

			return result;
		}
		#endregion
		#region IDisposable 

		/// <summary>
		/// Also true before Initialize has created a context.
		/// </summary>
		public bool IsDisposed
		{
			get { return Context == IntPtr.Zero;}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Both the Dispose path and the finalizer path only destroy the native context.
		/// </summary>
		protected virtual void Dispose(bool byUser)
		{
			if (!IsDisposed)
			{
				DestroyContext();
			}
		}
			
		private void DestroyContext()
		{
			if (Context != IntPtr.Zero)
			{
				VectorStatusCodes code = (VectorStatusCodes) NativeMethods.DestroyDupDetectContext(Context);
				// Zeroed before the event is raised, so a repeated Dispose skips the destroy call
				// and subscribers already see IsDisposed as true.
				Context = IntPtr.Zero;
				OnRequestCompleted(code);
			}
		}

		#endregion
	}

}
