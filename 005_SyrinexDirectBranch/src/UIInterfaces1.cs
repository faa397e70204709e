namespace Syrinex.Direct.Branch
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Xml;
    using Syrinex.Direct.Collections;
    using Syrinex.Direct.DepositGateway.Configuration;
    using Syrinex.Direct.Messaging;
    using Syrinex.Direct.Utility;
	using Syrinex.Direct.Common;
    using Syrinex.Direct.CaptureServer.Contract;
    using Syrinex.Direct.Configuration;

    /// <summary>
    /// Provides an interface for doing privilege checks on behalf of the Branch Client
    /// </summary>
    public interface IBranchPrivilegeManager
    {
        /// <summary>
        /// Only this check receives a capture item, so item-dependent privilege rules belong here.
        /// The other checks see the privilege name alone.
        /// </summary>
        bool CheckUserPrivilege(string privilege, CaptureItemBase item);
        /// <summary>
        /// Separate from UserHasPrivilege below. Both take only a privilege name, and the interface
        /// leaves the difference to implementations.
        /// </summary>
        bool IsPrivilegeAvailableToUser(string privilege);
        bool UserHasPrivilege(string privilege);
        /// <summary>
        /// Takes a UserInfo such as ValidateCredentials or CreateUser on the engine adapter return,
        /// not the BranchUser held in User.
        /// </summary>
        bool IsUserBranchUser(UserInfo userInfo);
        /// <summary>
        /// Settable, so one manager instance can serve successive users.
        /// </summary>
        BranchUser User { get; set; }
    }

    /// <summary>
    /// Provides an interface for the SYRINEX ImageDepot Engine Adapter class.
    /// </summary>
    public interface IEngineAdapter
    {
        /// <summary>
        /// Gets/Sets the Username property.
        /// </summary>
        string Username { get; set; }
        /// <summary>
        /// Gets/Sets the Password property.
        /// </summary>
        string Password { get; set; }
        /// <summary>
        /// Gets the UserInfo object that corresponds with the
        /// current logged-in user. This property also provides
        /// lookup capability to determine the rights and privileges
        /// of a users role at the time of the request.
        /// </summary>
        UserInfo User { get; set; }
        /// <summary>
        /// Gets or sets the client application object 
        /// (helps the Engine filter capture runs).
        /// </summary>
        DirectClientApplication OriginApplication { get; set; }
        /// <summary>
        /// Registers the Branch Client.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="branchId"></param>
        /// <param name="scannerId"></param>
        /// <returns></returns>
        Syrinex.Direct.DepositGateway.Configuration.BranchClientRegistration RegisterBranchClient(string name, Guid branchId, Guid scannerId);
        /// <summary>
        /// Gets the branch configuration.
        /// </summary>
        /// <returns></returns>
        Syrinex.Direct.DepositGateway.Configuration.BranchConfiguration GetBranchConfiguration();
        /// <summary>
        /// Determines if the branch configuration should be updated.
        /// </summary>
        /// <returns></returns>
        bool UpdateRequired(DateTime lastUpdated);
        /// <summary>
        /// Submits the "End of Day" report.
        /// </summary>
        /// <param name="processingDate"></param>
        /// <returns></returns>
        XmlNode SubmitEndOfDay(string branchName, Guid branchId, DateTime processingDate);
        /// <summary>
        /// Determines if an "End of Day" report has been submitted.
        /// </summary>
        /// <param name="processingDate"></param>
        /// <returns></returns>
        bool CheckEndOfDaySubmitted(DateTime processingDate, string branchName);
        /// <summary>
        /// Gets all available capture run identifiers.
        /// </summary>
        /// <returns></returns>
        Guid[] GetAvailableRunIds();
        /// <summary>
        /// Gets an array of run Guids that are available for cancelling from the engine.
        /// </summary>
        /// <returns></returns>
        Guid[] GetAvailableForCancelRunIds();
        /// <summary>
        /// Gets a capture run.
        /// </summary>
        /// <param name="runId"></param>
        /// <returns></returns>
        CaptureRun GetCaptureRun(Guid runId);
        /// <summary>
        /// Gets a CaptureRunCollection by ReviewStatus.
        /// </summary>
        /// <param name="status"></param>
        /// <returns></returns>
        CaptureRunCollection GetReviewableCaptureRuns(CaptureRunReviewStatus status, DateTime processingDate, string branch);
        /// <summary>
        /// Gets a CaptureRunCollection by ReviewStatus.
        /// </summary>
        /// <param name="status"></param>
        /// <param name="includeImages"></param>
        /// <returns></returns>
        CaptureRunInfo[] GetReviewableCaptureRunInfos(CaptureRunReviewStatus status, DateTime processingDate, string branch, bool includeImages);
        /// <summary>
        /// Gets the zip file of the branch configurations.
        /// </summary>
        /// <returns></returns>
        byte[] GetConfigurationZip();
        /// <summary>
        /// Gets the run identifier for the specified capture group identifier.
        /// </summary>
        /// <param name="groupId"></param>
        /// <returns></returns>
        Guid GetGroupRunId(Guid groupId);
        /// <summary>
        /// Gets the byte array of the specified TransmittableImage.ImageId.
        /// </summary>
        /// <param name="itemId"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        byte[] GetImageBytes(Guid itemId, Syrinex.Direct.ImageType type);
        /// <summary>
        /// Gets a CaptureItemAnalysis from the engine.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        CaptureItemAnalysis GetItemAnalysis(PhysicalItem item);
        /// <summary>
        /// Gets the run identifier for the associated capture item identifier.
        /// </summary>
        /// <param name="itemId"></param>
        /// <returns></returns>
        Guid GetItemRunId(Guid itemId);
        /// <summary>
        /// Locks a CaptureRun.
        /// </summary>
        void LockCaptureRun(Guid runId, bool locked);
        /// <summary>
        /// Pings the engine to determine availability.
        /// </summary>
        /// <returns></returns>
        bool Ping();
        /// <summary>
        /// Attempts a ping, but catches any exception
        /// </summary>
        /// <returns></returns>
        bool TryPing();
        /// <summary>
        /// Registers a collection of transmit image wrappers.
        /// </summary>
        void RegisterImages(TransmitImageWrapper[] images);
        /// <summary>
        /// Registers a CaptureRun to the engine.
        /// </summary>
        /// <param name="run"></param>
        void RegisterRun(CaptureRun run);
        /// <summary>
        /// Submits a CaptureRun to the Engine.
        /// </summary>
        /// <param name="run">The Capture Run to submit</param>
        void SubmitCaptureRun(CaptureRun run);
        /// <summary>
        /// Submits a CaptureRun to the darkroom for processing.
        /// </summary>
        /// <param name="run"></param>
        void TransmitRun(CaptureRun run);
        /// <summary>
        /// Submits a list of CaptureItemBase objects to the darkroom.
        /// </summary>
        /// <param name="items"></param>
        void TransmitItems(IEnumerable<CaptureItemBase> items, Guid runId);
        /// <summary>
        /// Notifies the darkroom that transmissions are complete, so the run can be processed.
        /// </summary>
        /// <param name="run"></param>
        void CloseTransmission(CaptureRun run);
        /// <summary>
        /// Submits a Message to the Engine
        /// </summary>
        /// <param name="xml"></param>
        int SubmitMessage(XmlElement xml);
        /// <summary>
        /// Updates a CaptureRun.
        /// </summary>
        /// <param name="run"></param>
        void UpdateCaptureRun(CaptureRun run);
        /// <summary>
        /// Updates the member; indicates if the run is cancelled.
        /// </summary>
        /// <param name="isCancelled"></param>
        int UpdateGroupCancel(Guid groupId, bool isCancelled);
        /// <summary>
        /// Updates the member; indicates if the run is cancelled.
        /// </summary>
        int UpdateItemCancel(Guid itemId, bool isCancelled);
        /// <summary>
        /// Updates the member; indicates if the run is cancelled.
        /// </summary>
        /// <param name="runId"></param>
        /// <param name="isCancelled"></param>
        int UpdateRunCancel(Guid runId, bool isCancelled);
        /// <summary>
        /// Authenticates a username and password.
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        UserInfo ValidateCredentials(string userName, string password, string windowsUser, string tellerUser);
        /// <summary>
        /// Changes the password for a user.
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="oldPassword"></param>
        /// <param name="newPassword"></param>
        /// <returns></returns>
        PasswordChangeInfo ChangeUserPassword(string userName, string oldPassword, string newPassword);
        /// <summary>
        /// Executes a report.
        /// </summary>
        /// <param name="reportName"></param>
        /// <returns></returns>
        DataSet ExecuteReport(string reportName, DateTime startDate, DateTime endDate, string branchName, string institutionName);
        /// <summary>
        /// Executes a sub report.
        /// </summary>
        /// <param name="reportName"></param>
        /// <returns></returns>
        DataSet ExecuteSubReport(string reportName, Guid id, DateTime startDate, DateTime endDate, string branchName);
        /// <summary>
        /// Marks runs for upload.
        /// </summary>
        /// <param name="branches"></param>
        void MarkRunsForUpload(string[] branches);
        /// <summary>
        /// Marks runs for upload.
        /// </summary>
        /// <param name="branch"></param>
        /// <param name="cashDrawers"></param>
        void MarkRunsForUploadByCashDrawer(string branch, string[] cashDrawers);
        /// <summary>
        /// Determines if an engine update is available.
        /// </summary>
        /// <returns></returns>
        bool IsUpdateAvailable();
        /// <summary>
        /// Determines if the specified version string is compatible
        /// with the current image depot engine assembly version.
        /// </summary>
        /// <param name="version"></param>
        /// <returns></returns>
        bool IsVersionCompatible(string version);
		/// <summary>
		/// Gets any message transmissions that have
		/// been routed to the branch client.
		/// </summary>
		/// <returns></returns>
		MessageTransmission[] GetClientMessages();

		/// <summary>
		/// Returns only a count, so callers can check for routed messages before calling
		/// GetClientMessages.
		/// </summary>
		int GetClientMessageCount();
		/// <summary>
		/// The origin is passed per call here, separate from the OriginApplication property.
		/// </summary>
		CaptureRun ExtractRun(Guid id, DirectClientApplication origin);
		/// <summary>
		/// Combines image registration with analysis for one physical item, unlike RegisterImages,
		/// which only registers wrappers.
		/// </summary>
		void RegisterImagesAndAnalyze(PhysicalItem item, TransmitImageWrapper[] imageWrappers);
		/// <summary>
		/// Batch lookup by item ids, in contrast to GetItemAnalysis, which takes a whole
		/// PhysicalItem.
		/// </summary>
		GetAnalysisResponse GetAnalysis(Guid[] itemIds);

        /// <summary>
        /// Direct.Utility resolves through the enclosing Syrinex namespace to
        /// Syrinex.Direct.Utility.
        /// </summary>
        Direct.Utility.ItemContainer GetGatewayItem(Guid id);

        /// <summary>
        /// Plain int with no range check at this level; TCP port numbers run from 0 to 65535.
        /// </summary>
        int NoSslPort { get; set; }
        
        /// <summary>
        /// Takes no arguments and returns nothing, so callers get no result or status from this
        /// interface.
        /// </summary>
        void StartCarProcess();

        /// <summary>
        /// Has no user parameter, so the address returned must come from the adapter's own state.
        /// </summary>
        string GetEmail();
				/// <summary>
				/// Returns only a bool, so callers learn success or failure but no reason.
				/// </summary>
				bool AddEmailNotificationForResetAndChangePword(string pword, string email);	
        /// <summary>
        /// CreateUserEx differs only by also taking adapter credentials.
        /// </summary>
        UserInfo CreateUser(string userName, string password, string defaultBranch);
        /// <summary>
        /// Keep adapterUserName and adapterPasswd distinct from userName and password. The argument
        /// order puts the new user first and the adapter credentials second.
        /// </summary>
        UserInfo CreateUserEx(string userName, string password, string adapterUserName, string adapterPasswd, string defaultBranch);

        /// <summary>
        /// This method uses privileges to pull the user Scope XML configured in Site Manager
        /// then iterates the XML to check for any item that is marked with GeneratePassword
        /// of "1". Scope config contains the minimum lenght configured, use an array of boolean
        /// to check good against regular expression.
        /// </summary>
        /// <returns></returns>
        string GeneratePassword(UserScope userScope);

        /// <summary>
        /// This method changes a password for username, takes out the password's history validation.
        /// But it will still set the user change password indicator to 1
        /// which means the login workflow of lead banker to login to Thick Client will require
        /// branch user to login.
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="oldPassword"></param>
        /// <returns></returns>
        string ChangeUserPasswordEnhanced(string userName, string oldPassword);

        /// <summary>
        /// Checks, reads and sets a user's default branch by name alone; SetBranchForUser reports
        /// success as a bool.
        /// </summary>
        bool HasDefaultBranch(string userName);
        /// <summary>
        /// Returns a lightweight branch and institution object for the user, looked up by name
        /// only.
        /// </summary>
        LightWeightBranchInstitutionObject GetUserInstitution(string userName);
        bool SetBranchForUser(string userName, string selectedBranch);
        /// <summary>
        /// Same parameters as IBranchDataRepository.PerformRiskReview, so the repository can pass
        /// its arguments straight through.
        /// </summary>
        RiskReviewDetails PerformRiskReview(PhysicalItem item, string frontImage, RiskReviewConfiguration riskConfig);
    }
}
