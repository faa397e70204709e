/*
 * Runs analysis of captured items in the background and applies the results to each item.
 * PerformItemAnalysisAsync builds one request per item, adds it to a pending list shared by all
 * instances, and starts its work on the background dispatcher. Every three seconds a polling timer
 * asks the engine adapter for server results that are still missing, times out overdue requests,
 * and completes and removes those that have all their results. Completion copies recognition and
 * enterprise-duplicate results onto the item on the UI thread. The request subclasses differ only
 * in where amount recognition runs: on the server, in a local engine, or through an aggregation
 * service alongside the server call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Configuration;
using WELSAVO.AmountRecognition.CarAggregationService;
using System.ServiceModel;
using Syrinex.Direct.Utility;
using Syrinex.Direct.Common;
using Syrinex.Direct.Client;
using Syrinex.Direct.Configuration;
using Syrinex.Direct.DepositGateway.Configuration;
using System.ServiceModel.Configuration;
using DeviceConfiguration = Syrinex.Direct.DepositGateway.Configuration.DeviceConfiguration;

namespace Syrinex.Direct.Branch
{
	public class CaptureEngineItemAnalyzer : ItemAnalyzerBase, IDisposable
	{
		/// <summary>
		/// Guards PendingRequests against the polling thread and callers adding requests. It is
		/// static, so one lock covers every analyzer instance.
		/// </summary>
		private static object _sync = new object();
		/// <summary>
		/// One pending analysis of one item. The ServerResponse slot starts empty and is filled by
		/// the poller, by a background failure or by Expire. Subclasses decide which slots must be
		/// filled before HasAllResults reports true.
		/// </summary>
		[System.Diagnostics.DebuggerDisplay("Item.Id = {Item.Id}, TimeToExpire = {TimeToExpire}, RequestTime = {RequestTime}")]
		public abstract class ItemAnalysisRequest
		{
			public abstract Direct.CaptureServer.Contract.GetItemAnalysisResponseDetail GetAnalysis();
			public abstract bool HasAllResults();
			public abstract void RunAsync();
			public ResultOrException<Direct.CaptureServer.Contract.GetItemAnalysisResponseDetail> ServerResponse { get; set; }
			public PhysicalItem Item { get; set; }
			public DateTime RequestTime { get; set; }
			public DateTime TimeToExpire { get; set; }
			public CaptureEngineItemAnalyzer Parent { get; set; }
			public CaptureRun Run { get; set; }

			public ItemAnalysisRequest(PhysicalItem item, CaptureRun run, CaptureEngineItemAnalyzer parent)
			{
				Item = item;
				Run = run;
				RequestTime = DateTime.Now;
				Parent = parent;
				// The expiry is the creation time plus the parent's Timeout, so a Timeout of 30
				// seconds expires the request 30 seconds after construction. If Timeout is never
				// set it is zero, and the next poll expires the request.
				TimeToExpire = RequestTime.Add(Parent.Timeout);
				ServerResponse = new ResultOrException<Direct.CaptureServer.Contract.GetItemAnalysisResponseDetail>();
			}

			public virtual void Expire()
			{
				// The timeout error is only written when nothing has arrived, so a late expiry
				// never overwrites a real result or an earlier error.
				if (!ServerResponse.HasErrorOrIsSet())
				{
					ServerResponse.Error = new TimeoutException(string.Format("Timeout waiting for Item Analysis {0}", Item.Id));
					Auditor.LogEvent(ServerResponse.Error.Message, System.Diagnostics.EventLogEntryType.Warning);
				}
			}

			public void Complete()
			{
				// Runs on the polling thread, then hands item updates to the UI thread through
				// ThreadHandle.
				var analysis = GetAnalysis();
				if (Item != null)
				{
					Parent.UIDispatcher.Invoke(() =>
					{
						try
						{
							// Events are suspended so the field changes below are applied as one
							// batch. The finally block resumes them even if an update throws.
							Item.SuspendEvents();
							if (Item.Analysis != null && analysis != null)
							{
								// A part that carries an error leaves the item's previous value in
								// place. The item is still refreshed from whatever recognition
								// results it already holds.
								if (analysis.RecognitionResults.Error == null)
								{
									Item.Analysis.RecognitionResults = analysis.RecognitionResults.Result;
								}
								if (Item.Analysis.RecognitionResults != null)
								{
									UpdateItemFromRecoResults(Item, Item.Analysis.RecognitionResults);
								}
								if (analysis.EnterpriseDuplicate.Error == null)
								{
									Item.Analysis.EnterpriseDuplicate = analysis.EnterpriseDuplicate.Result;
								}
							}
							// Status update and the completion call happen even when the analysis
							// or item.Analysis is null, so the item never stays pending.
							Parent.UpdateStatus(Item);
							Parent.OnItemAnalysisCompleted(Item);
						}
						finally
						{
							Item.ResumeEvents(true);
						}
					});
				}
			}
		}

		/// <summary>
		/// In this request the server produces both recognition and enterprise-duplicate results,
		/// so only ServerResponse has to be filled.
		/// </summary>
		public class ServerRequest : ItemAnalysisRequest
		{
			public ServerRequest(PhysicalItem item, CaptureRun run, CaptureEngineItemAnalyzer parent)
				: base(item, run, parent)
			{
			}

			public override void RunAsync()
			{
				// The grayscale upload comes from the client setting. When that setting is off but
				// SelectiveMICR is on, an item whose "UploadGray" field equals "1" still uploads
				// grayscale.
				var uploadGray = Parent.ClientSettings.UploadGrayscale;
				if (!uploadGray && Parent.ClientSettings.SelectiveMICR && Item.Fields.Contains("UploadGray"))
				{
					uploadGray = Item.Fields["UploadGray"] == "1";
				}

				// Registers the item's images and starts the analysis. The completion handler
				// records only a failure, and on success it moves the image stage to Analysis. The
				// analysis result itself arrives later through TryGetServerResults.
				Parent.BackgroundDispatcher.AsAsync(() => Parent.Adapter.RegisterImagesAndAnalyze(Item,
					new TransmitImageWrapper[] { Run.GetTransmitImageWrapper(Item)
						.FilterGrayScaleImages(uploadGray) }
						.ToArray()))
				.WhenComplete(error =>
					{
						ServerResponse.Error = error;
						if (error != null)
						{
							Auditor.LogError(error);
						}
						else
						{
							Item.ImageStage = ProcessingStage.Analysis;
						}
					}).Invoke();
			}

			public override bool HasAllResults()
			{
				return ServerResponse.HasErrorOrIsSet();
			}

			public override Direct.CaptureServer.Contract.GetItemAnalysisResponseDetail GetAnalysis()
			{
				// On a server failure, both parts of the detail get the same serialized error, so
				// Complete keeps the item's existing values for both.
				if (ServerResponse.Error != null)
				{
					var exceptionData = ServerResponse.ToSerializableError();
					return new Direct.CaptureServer.Contract.GetItemAnalysisResponseDetail
					{
						RecognitionResults = new ResultOrError<CarLarResults>
						{
							Error = exceptionData
						},
						EnterpriseDuplicate = new ResultOrError<EnterpriseDuplicateResults>
						{
							Error = exceptionData
						}
					};
				}
				else return ServerResponse.Result;
			}
		}

		/// <summary>
		/// Runs amount recognition on the client in parallel with the normal server request. The
		/// local recognition result replaces the server's.
		/// </summary>
		public class LocalCarRequest : ServerRequest
		{
			protected ResultOrException<CarLarResults> ClientAnalysis = new ResultOrException<CarLarResults>();

			public LocalCarRequest(PhysicalItem item, CaptureRun run, CaptureEngineItemAnalyzer parent)
				: base(item, run, parent)
			{
			}

			public override void RunAsync()
			{
				// The base call comes first so the server upload and the enterprise-duplicate
				// check still happen.
				base.RunAsync();
				Parent.BackgroundDispatcher.AsAsync(() =>
				{
					ClientAnalysis.SetResult(GetCarlarResults());
				})
				.WhenComplete(error =>
				{
					ClientAnalysis.Error = error;
					if (error != null)
					{
						Auditor.LogError(error);
					}
				}).Invoke();
			}

			public override void Expire()
			{
				// Each slot is expired on its own, so a server result that has already arrived is
				// kept while the local one times out, or the other way round.
				base.Expire();
				if (!ClientAnalysis.HasErrorOrIsSet())
				{
					ClientAnalysis.Error = new TimeoutException(string.Format("Timeout waiting for Item Car {0}", Item.Id));
					Auditor.LogEvent(ClientAnalysis.Error.Message, System.Diagnostics.EventLogEntryType.Warning);
				}
			}

			public override bool HasAllResults()
			{
				return ClientAnalysis.HasErrorOrIsSet() && ServerResponse.HasErrorOrIsSet();
			}

			public override Direct.CaptureServer.Contract.GetItemAnalysisResponseDetail GetAnalysis()
			{
				// The enterprise-duplicate part, or its error, still comes from the server.
				// Recognition is always taken from the local result or its error.
				var analysis = base.GetAnalysis();
				analysis.RecognitionResults = new ResultOrError<CarLarResults>();
				analysis.RecognitionResults.SetResult(ClientAnalysis.Result);
				analysis.RecognitionResults.Error = ClientAnalysis.ToSerializableError();
				return analysis;
			}

			protected virtual CarLarResults GetCarlarResults()
			{
				// Uses the front bitonal image, a new engine session from CarFactory, and the MICR
				// read with the CAR configuration.
				return ItemAnalyzer.GetCarLarResults(Item.CaptureSequence.ToString(), Item.GetImageBytes(ImageType.FrontBitonal),
					Parent.CarFactory.Create(), ItemAnalyzer.GetCarLarMicr(Item, Parent.Config.DeviceConfig.CARConfig), Parent.Config.DeviceConfig.CARConfig);
			}
		}

		public class LocalCarAggregationServiceRequest : LocalCarRequest
		{
			/// <summary>
			/// One service channel is shared by every request of this kind. It is reset to null
			/// after any failure, so the next request reconnects.
			/// </summary>
			private static ICarAggregationService _service = null;
			private static object _sync = new object();

			public LocalCarAggregationServiceRequest(PhysicalItem item, CaptureRun run, CaptureEngineItemAnalyzer parent)
				: base(item, run, parent)
			{
			}

			protected override Direct.Utility.CarLarResults GetCarlarResults()
			{
				try
				{
					InitCarAggregationServiceConnection();
					byte[] imageByte = Item.GetImageBytes(ImageType.FrontBitonal);

					// SetTimeOut is 5 × 60 × 1000 = 300000 ms, the same five minutes as the send
					// timeout in GetDefaultChannelFactory.
					var raihonRequest = new EltalinRequestBase
					{
						ItemId = Item.Id.ToString(),
						DocName = Item.CaptureSequence.ToString(),
						Image = imageByte,
						ImageLength = (uint)imageByte.Length,
						Micr = ItemAnalyzer.GetCarLarMicr(Item, Parent.Config.DeviceConfig.CARConfig),
						SetTimeOut = 5 * 60 * 1000,
						Amount = Item.FormattedAmount,
						InputChannel = Item.Origin,
						ProfileName = Parent.Config.DeviceConfig.CARConfig.ProfileName
					};

					var results = _service.GetCarResults(raihonRequest);
					if (results != null)
					{
						// Post-processing with the CAR configuration runs only on a non-null
						// result. A null result is returned as it is.
						ItemAnalyzer.AssignCarLarResults(results, Parent.Config.DeviceConfig.CARConfig);
					}
					return results;
				}
				catch (Exception ex)
				{
					// The error is recorded here and then rethrown. The WhenComplete handler in
					// LocalCarRequest.RunAsync receives it as well and writes the same error.
					ClientAnalysis.Error = ex;
					Auditor.LogError(ex);
					_service = null;
					throw;
				}
			}

			private void InitCarAggregationServiceConnection()
			{
				// Double-checked locking: the unlocked test skips the lock once a channel exists,
				// and the test inside the lock stops two threads from both creating one.
				if (_service == null)
				{
					lock (_sync)
					{
						if (_service == null)
						{
							var encryptedChanelName = "CarAggregationServiceEndpoint";
							var clientSection = System.Configuration.ConfigurationManager.GetSection("system.serviceModel/client") as ClientSection;
							// A client endpoint named "CarAggregationServiceEndpoint" in the
							// serviceModel configuration takes precedence. If there is none, the
							// code falls back to the default TCP factory.
							_service = (clientSection.Endpoints != null
								&& clientSection.Endpoints.Count > 0
								&& clientSection.Endpoints.OfType<ChannelEndpointElement>().FirstOrDefault(e => e.Name == encryptedChanelName) != null)
									? _service = new ChannelFactory<ICarAggregationService>(encryptedChanelName).CreateChannel()
									: _service = GetDefaultChannelFactory().CreateChannel();
						}
					}
				}
			}

			private ChannelFactory<ICarAggregationService> GetDefaultChannelFactory()
			{
				// The fallback uses net.tcp with transport security on port 9888 of the CAR server
				// name. Sends time out after five minutes.
				var binding = new System.ServiceModel.NetTcpBinding(SecurityMode.Transport, false);
				var endpoint = new EndpointAddress(string.Format("net.tcp://{0}:9888/CarAggregationService/Tcp.svc", Parent.Config.DeviceConfig.CARConfig.ServerName));

				return new ChannelFactory<ICarAggregationService>(binding, endpoint) { Endpoint = { Binding = { SendTimeout = new TimeSpan(0, 5, 0) } } };
			}
		}

		/// <summary>
		/// Used only for its Invoke overloads, which run work through ThreadHandle. Both DoWork
		/// overloads throw.
		/// </summary>
		private class ThreadHandleUIDispatcher : IThreadDispatcher
		{
			#region IThreadDispatcher Members

			public void DoWork<T>(Func<IEnumerable<T>> func)
			{
				throw new NotImplementedException();
			}

			public void DoWork<T>(IEnumerable<T> e)
			{
				throw new NotImplementedException();
			}

			public void Invoke(Action action)
			{
				ThreadHandle.Invoke(action);
			}

			public void Invoke(Action work, Action<Exception> workCompleted)
			{
				Exception error = null;
				try
				{
					ThreadHandle.Invoke(work);
				}
				catch (Exception e)
				{
					error = e;
					// With a completion callback, an exception is passed to the callback instead
					// of being thrown. Without one, it is rethrown.
					if (workCompleted == null)
					{
						throw;
					}
				}
				if (workCompleted != null)
				{
					workCompleted(error);
				}
			}
			#endregion
		}

		#region PRIVATE PROPERTIES

		private PollingTimer _PendingRequestUpdateTimer = null;
		/// <summary>
		/// Every request that has been started and not yet finalized. FinalizeCompletedRequests
		/// removes entries and Dispose clears the list.
		/// </summary>
		private List<ItemAnalysisRequest> PendingRequests = new List<ItemAnalysisRequest>();
		private DeviceConfiguration Config;
		private ThreadHandleUIDispatcher UIDispatcher = new ThreadHandleUIDispatcher();

		#endregion

		#region CONSTRUCTOR

		public CaptureEngineItemAnalyzer()
		{
			// The pass order matters. Server results fetched first are kept even if the request
			// expires in the same pass, and requests that expire here are finalized in this same
			// pass.
			_PendingRequestUpdateTimer = new PollingTimer(() =>
			{
				TryGetServerResults();
				TryExpireRequests();
				FinalizeCompletedRequests();
			}, TimeSpan.FromSeconds(3));
			_PendingRequestUpdateTimer.Start();
		}

		public CaptureEngineItemAnalyzer(DeviceConfiguration config, IEngineAdapter adp, IThreadDispatcher dispatcher)
			: this()
		{
			Config = config;
			Adapter = adp;
			BackgroundDispatcher = dispatcher;

			// Works on a clone so the shared default configuration is never changed. Server name
			// and version are overridden only for a Local engine with a non-blank server name.
			var configuration = (AmountRecognitionConfiguration)AmountRecognitionConfiguration.Default.Clone();
			if (config.DeviceConfig != null && config.DeviceConfig.CARConfig != null &&
				config.DeviceConfig.CARConfig.RunAt == AmountRecognitionConfiguration.EngineLocation.Local &&
				!string.IsNullOrWhiteSpace(config.DeviceConfig.CARConfig.ServerName))
			{
				configuration.ServerName = config.DeviceConfig.CARConfig.ServerName;
				configuration.Version = config.DeviceConfig.CARConfig.Version;
			}
			CarFactory = new IxvivikFactory(configuration);
		}

		#endregion

		#region PUBLIC PROPERTIES

		public IEngineAdapter Adapter { get; set; }

		public IThreadDispatcher BackgroundDispatcher { get; set; }

		public TimeSpan Timeout { get; set; }

		public IFactory<IxvivikSession> CarFactory { get; set; }

		public BranchClientSettings ClientSettings { get; set; }

		#endregion

		#region PUBLIC OVERRIDES

		public override CaptureItemAnalysis GetItemAnalysis(PhysicalItem item)
		{
			var results = Adapter.GetItemAnalysis(item);
			return results;
		}

		public override IAsyncResult BeginGetItemAnalysis(PhysicalItem item, AsyncCallback callback, object asyncState)
		{
			throw new NotImplementedException("BeginGetItemAnalysis Not implemented");
		}

		public override CaptureItemAnalysis EndGetItemAnalysis(IAsyncResult asyncResult)
		{
			throw new NotImplementedException("EndRegisterImages");
		}

		public override void PerformItemAnalysisAsync(CaptureRun run, PhysicalItem item)
		{
			// The "LocalCar" app setting turns on local recognition whatever RunAt says. If RunAt
			// is neither local location, the switch below picks nothing and a plain ServerRequest
			// is used.
			bool isCarLarLocal = ConfigurationManager.AppSettings.TryParse("LocalCar", false)
				|| (Config.DeviceConfig.CARConfig.RunAt == AmountRecognitionConfiguration.EngineLocation.Local)
				|| (Config.DeviceConfig.CARConfig.RunAt == AmountRecognitionConfiguration.EngineLocation.LocalToAggregationService);
			// A null run or item does nothing. An item from a different run is only logged.
			if (run != null && item != null)
			{
				if (item.ParentGroup.ParentRun.Id.Equals(run.Id))
				{
					ItemAnalysisRequest request = null;
					// Example: RunAt is LocalToAggregationService and CarLar is a valid test for
					// the item, so a LocalCarAggregationServiceRequest is created. If CarLar is
					// not valid, request stays null and becomes a ServerRequest.
					if (isCarLarLocal && CaptureItemAnalysis.IsTestValid(item, AnalysisTests.CarLar))
					{
						switch (Config.DeviceConfig.CARConfig.RunAt)
						{
							case AmountRecognitionConfiguration.EngineLocation.Local:
								request = new LocalCarRequest(item, run, this);
								break;
							case AmountRecognitionConfiguration.EngineLocation.LocalToAggregationService:
								request = new LocalCarAggregationServiceRequest(item, run, this);
							break;
						}
					}
					if (request == null)
					{
						request = new ServerRequest(item, run, this);
					}
					// The request is listed before RunAsync starts, so the poller can see and
					// expire it even if starting fails.
					lock (_sync)
					{
						PendingRequests.Add(request);
					}
					request.RunAsync();
				}
				else
				{
					Auditor.LogMessage(string.Format(
						"Syrinex.Direct.Branch.CaptureEngineItemAnalyzer.PerformItemAnalysisAsync - item run does not match current run for run.Id [{0}], item.Id [{1}]",
						run.Id,
						item.Id));
				}
			}
		}

		public override AnalysisStatus GetAnalysisStatusForItem(PhysicalItem item, AnalysisTests validTests)
		{
			AnalysisStatus status = base.GetAnalysisStatusForItem(item, validTests);
			//If the enterprise dup results are null the status will be set to 
			//InProcess until the enterprise duplicate results are populated.
			if (Config.EnterpriseDuplicateCheckingEnabled == true && validTests.Has(AnalysisTests.EnterpriseDuplicate) && item.Analysis.EnterpriseDuplicate == null)
			{
				status = AnalysisStatus.InProcess;
			}

			return status;
		}

		#endregion

		#region PRIVATE METHODS

		private void RegisterImages(CaptureItemBase item, CaptureRun run)
		{
			// Registers the item's images with the adapter without starting an analysis.
			Adapter.RegisterImages(new TransmitImageWrapper[] { run.GetTransmitImageWrapper(item) }.ToArray());
		}

		private void FinalizeCompletedRequests()
		{
			List<ItemAnalysisRequest> completedRequests;
			lock (_sync)
			{
				// Takes a snapshot under the lock so that Complete, which waits on the UI thread,
				// runs without holding the lock.
				completedRequests = PendingRequests.Where(r => r.HasAllResults()).ToList();
			}
			foreach (var request in completedRequests)
			{
				request.Complete();
				lock (_sync)
				{
					try
					{
						// Removal matches on the item, not on the request, so every pending
						// request for the same item is removed, including one that is not yet
						// complete.
						PendingRequests.RemoveAll(q => q != null && q.Item == request.Item);
					}
					catch (Exception ex)
					{
						Auditor.LogError(ex);
					}
				}
			}
		}
		private void TryGetServerResults()
		{
			try
			{
				// Collects the ids of requests still waiting for the server and sends them in one
				// batched call.
				var ids = PendingRequests.Where(r => !r.ServerResponse.HasErrorOrIsSet()).Select(r => r.Item.Id).ToArray();
				if (ids.Length > 0)
				{
					var response = Adapter.GetAnalysis(ids);
					if (response != null)
					{
						(from kv in response.Details
						 join r in PendingRequests on kv.ItemId equals r.Item.Id
						 select new { Request = r, Response = kv })
						 .ToList()
						 .ForEach(a =>
						 {
							 try
							 {
								 a.Request.ServerResponse.SetResult(a.Response);
							 }
							 catch (Exception ex)
							 {
								 Auditor.LogError(ex);
							 }
						 });
					}
				}
			}
			catch (Exception ex)
			{
				Auditor.LogError(ex);
			}
		}

		private void TryExpireRequests()
		{
			try
			{
				// Compares against the current time on every pass. Requests that have already
				// timed out are expired again, but Expire leaves filled slots unchanged.
				foreach (var r in PendingRequests.Where(r => r.TimeToExpire < DateTime.Now))
				{
					try
					{
						r.Expire();
					}
					catch (Exception ex)
					{
						Auditor.LogError(ex);
					}
				}
			}
			catch (Exception ex)
			{
				Auditor.LogError(ex);
			}
		}

		private class PollingTimer : IDisposable
		{
			private System.Threading.Timer Timer;

			public TimeSpan PollingInterval { get; set; }
			private Action OnCallback { get; set; }

			public PollingTimer(Action onCallback, TimeSpan interval)
			{
				PollingInterval = interval;
				OnCallback = onCallback;
				// The timer is created without a due time, so nothing fires until Start.
				Timer = new Timer(TimerCallback);
			}

			public void Start()
			{
				// The interval is converted to whole milliseconds, so three seconds gives 3000 for
				// both the first delay and the period.
				Timer.Change((int)PollingInterval.TotalMilliseconds, (int)PollingInterval.TotalMilliseconds);
			}

			public void Stop()
			{
				// A value of -1 (Timeout.Infinite) disables both the due time and the period.
				Timer.Change(-1, -1);
			}

			private void TimerCallback(object state)
			{
				// Stopping the timer before the callback keeps polling passes from overlapping
				// when one pass takes longer than the interval. Polling is restarted in a finally
				// block so it resumes even if the callback throws.
				Stop();
				try
				{
					OnCallback();
				}
				finally
				{
					// Copies Timer to a local because Dispose may set the field to null from
					// another thread. An ObjectDisposedException from a timer disposed after the
					// null check is ignored.
					var timer = Timer;
					if (timer != null)
					{
						try
						{
							timer.Change((int)PollingInterval.TotalMilliseconds, (int)PollingInterval.TotalMilliseconds);
						}
						catch (ObjectDisposedException)
						{
						}
					}
				}
			}

			public void Dispose()
			{
				if (Timer != null)
				{
					Timer.Dispose();
					Timer = null;
				}
			}
		}

		public void Dispose()
		{
			// Disposes the polling timer after clearing the list, and disposes CarFactory only if
			// it implements IDisposable.
			PendingRequests.Clear();
			if (_PendingRequestUpdateTimer != null)
			{
				_PendingRequestUpdateTimer.Dispose();
				_PendingRequestUpdateTimer = null;
			}
			var disposableFactory = CarFactory as IDisposable;
			if (CarFactory != null && disposableFactory != null)
			{
				disposableFactory.Dispose();
				CarFactory = null;
			}
		}

		#endregion
	}
}
