namespace Syrinex.Direct.Branch
{
	using Syrinex.Direct.Client;

	/// <summary>
	/// Branch Data Repository interface. Used for managing execution of Branch specific
	///	functions.
	/// </summary>
    public interface IBranchDataRepository
    {
		#region Public Properties

        /// <summary>
        /// Gets the ClientCacheManager.
        /// </summary>
		Syrinex.Direct.Client.IClientCacheManager Cache { get; }

        /// <summary>
        /// Gets/Sets the EngineAdapter.
        /// </summary>
        IEngineAdapter Adapter { get; set; }
        /// <summary>
        /// Determines whether the Branch will automatically cache offline when CachingEnabled is true.
        /// </summary>
        bool AutoCacheOffline { get; set; }
        /// <summary>
        /// Determines if the ClientCacheManager is enabled.
        /// </summary>
        bool CachingEnabled { get; set; }
        /// <summary>
        /// Gets an array of run Guids that are available for cancelling from the engine.
        /// Note that this does not include offline runs since they would have been automatically
        /// cancelled when going offline.
        /// </summary>
        /// <returns></returns>
        System.Guid[] GetAvailableForCancelRunIds();
		
		/// <summary>
		/// Unlike GetAvailableForCancelRunIds, this member carries no note about offline runs.
		/// </summary>
		System.Guid[] GetAvailableRunIds();

		/// <summary>
		/// Returns full runs, while GetAvailableRunIds returns only their ids.
		/// </summary>
		Syrinex.Direct.Collections.CaptureRunCollection GetAvailableRuns();

		CaptureRun GetCaptureRun(System.Guid runId);

		/// <summary>
		/// Maps a group id to its owning run id; GetItemRunId does the same for items.
		/// </summary>
		System.Guid GetGroupRunId(System.Guid groupId);

		System.Guid GetItemRunId(System.Guid itemId);

		Syrinex.Direct.Collections.CaptureRunCollection GetRunsByStage(ProcessingStage stage);
		
		/// <summary>
		/// Lock and unlock take only a run id, unlike IEngineAdapter.LockCaptureRun, which takes an
		/// explicit locked flag.
		/// </summary>
		void LockCaptureRun(System.Guid runId);

		/// <summary>
		/// Takes the run as well as the item, so registration happens in that run's context.
		/// </summary>
		void RegisterImages(CaptureItemBase item, CaptureRun run);

		void RegisterRun(CaptureRun run);

		/// <summary>
		/// Updates the Client Cache configuration settings.
		/// </summary>
		/// <param name="config"></param>
		/// <exception cref="System.ArgumentNullException">config is null.</exception>
		void SetConfig(Syrinex.Direct.Configuration.ClientConfiguration config);
		
		/// <summary>
		/// Updates the Client Cache configuration settings.
		/// </summary>
		/// <param name="config"></param>
		/// <exception cref="System.ArgumentNullException">config is null.</exception>
		void SetConfig(Syrinex.Direct.DepositGateway.Configuration.BranchClientSettings config);
		
		/// <summary>
		/// Updates the Client Cache configuration settings.
		/// </summary>
		/// <param name="allowFailedItemSubmit">A value indicating if an item that has been
		/// marked as "Failed" can be submitted.</param>
		/// <param name="allowOutOfBalanceSubmit">A value indicating if a run that is
		/// out of balance can be submitted.</param>
		/// <param name="allowTypeErrorItemSubmit">A value indicating if an item that has been
		/// marked as a "Type Error" can be submitted.</param>
		/// <param name="allowZeroAmountOverride">A value indicating if a payment item
		/// that has a zero amount can be submitted.</param>
		/// <param name="allowZeroItemSubmit">A value indicating if items with a zero
		/// amount can be submitted.</param>
		/// <param name="allowOfflineRunSubmit">A value indicating if runs that have been
		/// processed offline or runs that have not finished capturing can be submitted.</param>
		/// <param name="automaticallyClearImageCache">A value indicating if the Branch
		/// Manager will automatically clear the ClientCacheManager.ImageCache.</param>
		/// <param name="cacheDurationDays">The duration (in days) that runs will be maintained
		/// in the branch cache before being marked as expired.</param>
		/// <param name="uploadGrayScale">A value indicating if gray scale images
		/// should be uploaded.</param>
		void SetConfig(
			bool allowFailedItemSubmit,
			bool allowOutOfBalanceSubmit,
			bool allowTypeErrorItemSubmit,
			bool allowZeroAmountOverride,
			bool allowZeroItemSubmit,
			bool allowOfflineRunSubmit,
			bool automaticallyClearImageCache,
			int cacheDurationDays,
			bool? uploadGrayScale);
		
		/// <summary>
		/// Submit and SubmitForApproval return a SubmissionResult. SubmitToEngine returns nothing,
		/// so its failures can surface only as exceptions.
		/// </summary>
		Syrinex.Direct.Client.SubmissionResult Submit(CaptureRun run);
		
		Syrinex.Direct.Client.SubmissionResult SubmitForApproval(CaptureRun run, string runStatus, string accountName);
		
		void SubmitToEngine(CaptureRun run);

		Syrinex.Direct.Messaging.MessageSubmissionStatus SubmitMessage(Syrinex.Direct.Messaging.Message m);

		void UnlockCaptureRun(System.Guid runId);

		/// <summary>
		/// Cancel updates return Success, Released when the run has already gone to an external
		/// system, or NotFound when the engine lacks it.
		/// </summary>
		UpdateCancelResult UpdateGroupCancel(System.Guid id, bool isCancelled);

		UpdateCancelResult UpdateItemCancel(System.Guid id, bool isCancelled);

		UpdateCancelResult UpdateRunCancel(System.Guid id, bool isCancelled);

        /// <summary>
        /// Determines all local and cached runs that are ready for the Engine and sends them.
        /// </summary>
        /// <returns>A count of all of the runs transmitted.</returns>
        int ProcessReadyForEngineRuns(System.Guid CurrentRunId, TemporaryStorageList TempStorageList, System.Func<CaptureRunPath, bool> filter);

        /// <summary>
        /// lockAfterSubmit exists only on this overload; the interface does not fix what the other
        /// overload uses for it.
        /// </summary>
        int ProcessReadyForEngineRuns(System.Guid CurrentRunId, TemporaryStorageList TempStorageList, System.Func<CaptureRunPath, bool> filter, bool lockAfterSubmit);

        /// <summary>
        /// img is a string, matching frontImage in IEngineAdapter.PerformRiskReview.
        /// </summary>
        RiskReviewDetails PerformRiskReview(PhysicalItem item, string img, Syrinex.Direct.DepositGateway.Configuration.RiskReviewConfiguration riskConfig);

		#endregion
    }
}
