/*
 * Declares the calls made on the deposit gateway's configuration, deposit and messaging services,
 * plus the timeout and basic-authentication settings a client exposes. Most lookups take an id or
 * a name and return one configuration object or an array of them.
 */
using System;
using System.Xml;
using Syrinex.Direct.DepositGateway.Common;
using Syrinex.Direct.Messaging;

namespace Syrinex.Direct.DepositGateway.Services.Clients
{
    /// <summary>
    /// The calls made on the Deposit Gateway's configuration service.
    /// </summary>
    public interface IDGConfig
    {
        /// <summary>
        /// Returns a bool and takes the pword, the recipient address and a scope instance id.
        /// </summary>
        bool AddEmailNotificationForResetAndChangePwordForMFA(string pword, string emailTo, System.Guid scopeInstanceId);
        /// <summary>
        /// SearchAchOptOutAccounts takes the same entity id plus a routing and an account number.
        /// </summary>
        Syrinex.Ach.OptOut.AchOptOutAccount[] GetAchOptOutAccounts(System.Guid entityId);
        Syrinex.Direct.DepositGateway.Configuration.Branch GetBranchByName(string name, bool isInherited);
        Syrinex.Direct.DepositGateway.Configuration.BranchGroup GetBranchGroup(System.Guid id);
        /// <summary>
        /// Returns lightweight objects, not full records; GetBranchGroup fetches a whole
        /// BranchGroup by id.
        /// </summary>
        Syrinex.Direct.DepositGateway.Configuration.LightWeightConfigObject[] GetBranchGroupsByInstitution(System.Guid institutionId);
        Syrinex.Direct.DepositGateway.Configuration.LightWeightConfigObject[] GetBranchesByBranchGroup(System.Guid branchGroupId);
        Syrinex.Direct.DepositGateway.Configuration.MerchantLocation GetClientLocation(System.Guid clientId);
        Syrinex.Direct.DepositGateway.Configuration.Scanner GetClientScanner(System.Guid clientId);
        Syrinex.Direct.DepositGateway.Configuration.LightWeightConfigObject[] GetCountriesData();
        string[] GetDepositFields();
        string[] GetDepositItemFields(string schemaName);
        Syrinex.Direct.DepositGateway.Configuration.DeviceConfiguration GetDeviceConfiguration(System.Guid deviceConfigurationId);
        Syrinex.Direct.DepositGateway.Configuration.DisplayConfiguration GetDisplayConfiguration(System.Guid displayConfigurationId);
        Syrinex.Direct.DepositGateway.Configuration.DuplicateOptOutAccount[] GetDuplicateOptOutAccounts(System.Guid institutionId);
        Syrinex.Direct.DepositGateway.Configuration.Institution GetInstitution(System.Guid institutionId);
        Syrinex.Direct.DepositGateway.Configuration.Institution GetInstitutionByName(string name);
        Syrinex.Direct.DepositGateway.Configuration.MerchantAccount[] GetMerchantAccountsByUserName(System.Guid merchantId, string userName);
        /// <summary>
        /// Returns the prefix for a merchant client id as an int.
        /// </summary>
        int GetMerchantClientSequencePrefix(System.Guid clientId);
        Syrinex.Direct.DepositGateway.Configuration.MerchantGroup GetMerchantGroup(System.Guid merchantGroupId);
        Syrinex.Direct.DepositGateway.Configuration.MerchantLocation[] GetMerchantLocations(System.Guid merchantId);
        Syrinex.Direct.DepositGateway.Configuration.Scanner GetScannerByName(string scannerName);
        Syrinex.Direct.WorkType[] GetWorkTypeListByDepositGroup(System.Guid depositGroupId);
        Syrinex.Ach.OptOut.AchOptOutAccount[] SearchAchOptOutAccounts(System.Guid entityId, string routingNumber, string accountNumber);
        Syrinex.Direct.DepositGateway.Configuration.BranchProfile GetBranchProfileByName(string profileName);
        Syrinex.Direct.DepositGateway.Configuration.BranchConfiguration GetClientBranchConfiguration(string branchName);
    }

    /// <summary>
    /// The calls made on the Deposit Gateway's deposit service.
    /// </summary>
    public interface IDGDeposit
    {
        Syrinex.Direct.DepositGateway.Core.DepositGroup GetDepositGroup(System.Guid depositGroupId);
        Syrinex.Direct.DepositGateway.Core.DepositGroup GetDepositGroupByUser(string userName);
        /// <summary>
        /// Takes the deposit as a raw XmlNode and returns no status, unlike TransmitMessage.
        /// </summary>
        void TransmitDeposit(string username, System.Xml.XmlNode depositTransmission);
    }

    /// <summary>
    /// The calls made on the Deposit Gateway's messaging service.
    /// </summary>
    public interface IDGMessaging
    {
        /// <summary>
        /// Returns a MessageSubmissionStatus for the transmitted XmlNode.
        /// </summary>
        MessageSubmissionStatus TransmitMessage(XmlNode messageTransmission);
        /// <summary>
        /// Branch and client health checks use the same BranchHealthCheckMessage type.
        /// </summary>
        void TransmitHealthCheckMessage(BranchHealthCheckMessage message);
        void TransmitClientHealthCheckMessage(BranchHealthCheckMessage message);
        void TransmitEndOfDayMessage(BranchEndOfDayMessage message);
        /// <summary>
        /// The id query and the single-message fetch each use their own request and response types.
        /// </summary>
        GetBranchMessageIdsResponse GetBranchMessageIds(GetBranchMessageIdsRequest request);
        GetBranchMessageResponse GetBranchMessage(GetBranchMessageRequest request);
    }

    public interface IClientConfiguration
    {
        /// <summary>
        /// Nullable, so a configuration can leave the timeout unset.
        /// </summary>
        TimeSpan? WebRequestTimeout { get; }
    }

    public interface IClientCredentials
    {
        /// <summary>
        /// User, password and domain for HTTP basic authentication.
        /// </summary>
        string BasicAuthUser { get; }
        string BasicAuthPassword { get; }
        string BasicAuthDomain { get; }
    }
}
