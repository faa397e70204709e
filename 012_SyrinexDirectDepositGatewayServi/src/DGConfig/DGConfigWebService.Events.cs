/*
 * Defines, for each configuration web service call, a completion handler delegate and an args
 * class that types the call's result through ProxyCompletedEventArgs<T>. A handler receives the
 * sender and the args. Each args class only forwards the raw results array, the exception, the
 * cancelled flag and the caller's user state to that base. Its internal constructor keeps creation
 * of the args inside this assembly.
 */
namespace Syrinex.Direct.DepositGateway.Services.DGConfig {
    using System.ComponentModel;

    /// <summary>
    /// Handler for a completed GetVersion call.
    /// </summary>
    public delegate void GetVersionCompletedEventHandler(object sender, GetVersionCompletedEventArgs e);
    public partial class GetVersionCompletedEventArgs : ProxyCompletedEventArgs<string> {
        /// <summary>
        /// The typed result is a plain string.
        /// </summary>
        internal GetVersionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
    /// <summary>
    /// Handler for a completed GetClientLocation call, the asynchronous side of
    /// IDGConfig.GetClientLocation(clientId).
    /// </summary>
    public delegate void GetClientLocationCompletedEventHandler(object sender, GetClientLocationCompletedEventArgs e);
    public partial class GetClientLocationCompletedEventArgs : ProxyCompletedEventArgs<Syrinex.Direct.DepositGateway.Configuration.MerchantLocation> {
        /// <summary>
        /// The typed result is the MerchantLocation returned for the client id.
        /// </summary>
        internal GetClientLocationCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
    /// <summary>
    /// Handler for a completed GetClientScanner call, matching
    /// IDGConfig.GetClientScanner(clientId).
    /// </summary>
    public delegate void GetClientScannerCompletedEventHandler(object sender, GetClientScannerCompletedEventArgs e);
    public partial class GetClientScannerCompletedEventArgs : ProxyCompletedEventArgs<Syrinex.Direct.DepositGateway.Configuration.Scanner> {
        /// <summary>
        /// The typed result is the Scanner returned for that client id.
        /// </summary>
        internal GetClientScannerCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
    /// <summary>
    /// Handler for a completed RegisterBranchClient call; IDGConfig declares no synchronous form of
    /// it.
    /// </summary>
    public delegate void RegisterBranchClientCompletedEventHandler(object sender, RegisterBranchClientCompletedEventArgs e);
    public partial class RegisterBranchClientCompletedEventArgs : ProxyCompletedEventArgs<int> {
        /// <summary>
        /// The typed result is an int, the only value the registration hands back.
        /// </summary>
        internal RegisterBranchClientCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
    /// <summary>
    /// Handler for a completed RegisterMerchantClient call, the merchant counterpart of
    /// RegisterBranchClient.
    /// </summary>
    public delegate void RegisterMerchantClientCompletedEventHandler(object sender, RegisterMerchantClientCompletedEventArgs e);
    public partial class RegisterMerchantClientCompletedEventArgs : ProxyCompletedEventArgs<int> {
        /// <summary>
        /// The typed result is an int, the same type as the branch registration's.
        /// </summary>
        internal RegisterMerchantClientCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
    /// <summary>
    /// Handler for a completed RegisterMerchantUserDevice call.
    /// </summary>
    public delegate void RegisterMerchantUserDeviceCompletedEventHandler(object sender, RegisterMerchantUserDeviceCompletedEventArgs e);
    public partial class RegisterMerchantUserDeviceCompletedEventArgs : ProxyCompletedEventArgs<int> {
        /// <summary>
        /// The typed result is an int, as with the two client registrations.
        /// </summary>
        internal RegisterMerchantUserDeviceCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
    /// <summary>
    /// Handler for a completed GetDisplayConfiguration call, matching
    /// IDGConfig.GetDisplayConfiguration(displayConfigurationId).
    /// </summary>
    public delegate void GetDisplayConfigurationCompletedEventHandler(object sender, GetDisplayConfigurationCompletedEventArgs e);
    public partial class GetDisplayConfigurationCompletedEventArgs : ProxyCompletedEventArgs<Syrinex.Direct.DepositGateway.Configuration.DisplayConfiguration> {
        /// <summary>
        /// The typed result is the DisplayConfiguration for the requested id.
        /// </summary>
        internal GetDisplayConfigurationCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
    /// <summary>
    /// Handler for a completed GetDeviceConfiguration call, matching
    /// IDGConfig.GetDeviceConfiguration(deviceConfigurationId).
    /// </summary>
    public delegate void GetDeviceConfigurationCompletedEventHandler(object sender, GetDeviceConfigurationCompletedEventArgs e);
    public partial class GetDeviceConfigurationCompletedEventArgs : ProxyCompletedEventArgs<Syrinex.Direct.DepositGateway.Configuration.DeviceConfiguration> {
        /// <summary>
        /// The typed result is the DeviceConfiguration for the requested id.
        /// </summary>
        internal GetDeviceConfigurationCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
    /// <summary>
    /// Handler for a completed GetScannerByName call, the name-keyed lookup beside
    /// GetClientScanner.
    /// </summary>
    public delegate void GetScannerByNameCompletedEventHandler(object sender, GetScannerByNameCompletedEventArgs e);
    public partial class GetScannerByNameCompletedEventArgs : ProxyCompletedEventArgs<Syrinex.Direct.DepositGateway.Configuration.Scanner> {
        /// <summary>
        /// The typed result is a Scanner, the same type GetClientScanner yields.
        /// </summary>
        internal GetScannerByNameCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
    /// <summary>
    /// Handler for a completed GetInstitution call, matching
    /// IDGConfig.GetInstitution(institutionId).
    /// </summary>
    public delegate void GetInstitutionCompletedEventHandler(object sender, GetInstitutionCompletedEventArgs e);
    public partial class GetInstitutionCompletedEventArgs : ProxyCompletedEventArgs<Syrinex.Direct.DepositGateway.Configuration.Institution> {
        /// <summary>
        /// The typed result is the Institution for that id; GetInstitutionByName yields the same
        /// type.
        /// </summary>
        internal GetInstitutionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
    /// <summary>
    /// Handler for a completed GetBranchClientSequencePrefix call.
    /// </summary>
    public delegate void GetBranchClientSequencePrefixCompletedEventHandler(object sender, GetBranchClientSequencePrefixCompletedEventArgs e);
    public partial class GetBranchClientSequencePrefixCompletedEventArgs : ProxyCompletedEventArgs<int> {
        /// <summary>
        /// The typed result is the prefix as an int, the same type as the merchant prefix.
        /// </summary>
        internal GetBranchClientSequencePrefixCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
    /// <summary>
    /// Handler for a completed GetMerchantClientSequencePrefix call, matching
    /// IDGConfig.GetMerchantClientSequencePrefix(clientId).
    /// </summary>
    public delegate void GetMerchantClientSequencePrefixCompletedEventHandler(object sender, GetMerchantClientSequencePrefixCompletedEventArgs e);
    public partial class GetMerchantClientSequencePrefixCompletedEventArgs : ProxyCompletedEventArgs<int> {
        /// <summary>
        /// The typed result is the int prefix for the client id.
        /// </summary>
        internal GetMerchantClientSequencePrefixCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
    /// <summary>
    /// Handler for a completed GetMerchantByName call.
    /// </summary>
    public delegate void GetMerchantByNameCompletedEventHandler(object sender, GetMerchantByNameCompletedEventArgs e);
    public partial class GetMerchantByNameCompletedEventArgs : ProxyCompletedEventArgs<Syrinex.Direct.DepositGateway.Configuration.Merchant> {
        /// <summary>
        /// The typed result is a Merchant configuration object.
        /// </summary>
        internal GetMerchantByNameCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
    /// <summary>
    /// Handler for a completed GetMerchantDepositHistoryDayLimit call.
    /// </summary>
    public delegate void GetMerchantDepositHistoryDayLimitCompletedEventHandler(object sender, GetMerchantDepositHistoryDayLimitCompletedEventArgs e);
    public partial class GetMerchantDepositHistoryDayLimitCompletedEventArgs : ProxyCompletedEventArgs<int> {
        /// <summary>
        /// The typed result is a single int.
        /// </summary>
        internal GetMerchantDepositHistoryDayLimitCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
    /// <summary>
    /// Handler for a completed GetMerchantAccountsByUserName call, matching
    /// IDGConfig.GetMerchantAccountsByUserName(merchantId, userName).
    /// </summary>
    public delegate void GetMerchantAccountsByUserNameCompletedEventHandler(object sender, GetMerchantAccountsByUserNameCompletedEventArgs e);
    public partial class GetMerchantAccountsByUserNameCompletedEventArgs : ProxyCompletedEventArgs<Syrinex.Direct.DepositGateway.Configuration.MerchantAccount[]> {
        /// <summary>
        /// The typed result is a MerchantAccount array for that merchant and user name.
        /// </summary>
        internal GetMerchantAccountsByUserNameCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
    /// <summary>
    /// Takes the standard AsyncCompletedEventArgs because the call returns no value, so a handler
    /// can only check Error and Cancelled and read UserState.
    /// </summary>
    public delegate void UpdateMerchantUserAccountsCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    /// <summary>
    /// Handler for a completed GetBranchByName call; the synchronous IDGConfig.GetBranchByName also
    /// takes an isInherited flag.
    /// </summary>
    public delegate void GetBranchByNameCompletedEventHandler(object sender, GetBranchByNameCompletedEventArgs e);
    public partial class GetBranchByNameCompletedEventArgs : ProxyCompletedEventArgs<Syrinex.Direct.DepositGateway.Configuration.Branch> {
        /// <summary>
        /// The typed result is a single Branch.
        /// </summary>
        internal GetBranchByNameCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
    /// <summary>
    /// Handler for a completed GetCountriesData call, matching the parameterless
    /// IDGConfig.GetCountriesData().
    /// </summary>
    public delegate void GetCountriesDataCompletedEventHandler(object sender, GetCountriesDataCompletedEventArgs e);
    public partial class GetCountriesDataCompletedEventArgs : ProxyCompletedEventArgs<Syrinex.Direct.DepositGateway.Configuration.LightWeightConfigObject[]> {
        /// <summary>
        /// The typed result is a LightWeightConfigObject array, the same shape the branch group and
        /// branch lists use.
        /// </summary>
        internal GetCountriesDataCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
    /// <summary>
    /// Handler for a completed GetBranchGroup call, matching IDGConfig.GetBranchGroup(id).
    /// </summary>
    public delegate void GetBranchGroupCompletedEventHandler(object sender, GetBranchGroupCompletedEventArgs e);
    public partial class GetBranchGroupCompletedEventArgs : ProxyCompletedEventArgs<Syrinex.Direct.DepositGateway.Configuration.BranchGroup> {
        /// <summary>
        /// The typed result is the full BranchGroup, unlike the lightweight entries of the list
        /// calls.
        /// </summary>
        internal GetBranchGroupCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
    /// <summary>
    /// Handler for a completed GetBranchGroupsByInstitution call, matching
    /// IDGConfig.GetBranchGroupsByInstitution(institutionId).
    /// </summary>
    public delegate void GetBranchGroupsByInstitutionCompletedEventHandler(object sender, GetBranchGroupsByInstitutionCompletedEventArgs e);
    public partial class GetBranchGroupsByInstitutionCompletedEventArgs : ProxyCompletedEventArgs<Syrinex.Direct.DepositGateway.Configuration.LightWeightConfigObject[]> {
        /// <summary>
        /// The typed result is a LightWeightConfigObject array; GetBranchGroup fetches one group in
        /// full.
        /// </summary>
        internal GetBranchGroupsByInstitutionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
    /// <summary>
    /// Handler for a completed GetBranchesByBranchGroup call, matching
    /// IDGConfig.GetBranchesByBranchGroup(branchGroupId).
    /// </summary>
    public delegate void GetBranchesByBranchGroupCompletedEventHandler(object sender, GetBranchesByBranchGroupCompletedEventArgs e);
    public partial class GetBranchesByBranchGroupCompletedEventArgs : ProxyCompletedEventArgs<Syrinex.Direct.DepositGateway.Configuration.LightWeightConfigObject[]> {
        /// <summary>
        /// The typed result is a LightWeightConfigObject array for the group's branches.
        /// </summary>
        internal GetBranchesByBranchGroupCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
    /// <summary>
    /// Handler for a completed GetMerchantLocations call, matching
    /// IDGConfig.GetMerchantLocations(merchantId).
    /// </summary>
    public delegate void GetMerchantLocationsCompletedEventHandler(object sender, GetMerchantLocationsCompletedEventArgs e);
    public partial class GetMerchantLocationsCompletedEventArgs : ProxyCompletedEventArgs<Syrinex.Direct.DepositGateway.Configuration.MerchantLocation[]> {
        /// <summary>
        /// The typed result is a MerchantLocation array, the list form of GetClientLocation's
        /// result.
        /// </summary>
        internal GetMerchantLocationsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
    /// <summary>
    /// Handler for a completed GetMerchantGroup call, matching
    /// IDGConfig.GetMerchantGroup(merchantGroupId).
    /// </summary>
    public delegate void GetMerchantGroupCompletedEventHandler(object sender, GetMerchantGroupCompletedEventArgs e);
    public partial class GetMerchantGroupCompletedEventArgs : ProxyCompletedEventArgs<Syrinex.Direct.DepositGateway.Configuration.MerchantGroup> {
        /// <summary>
        /// The typed result is a single MerchantGroup.
        /// </summary>
        internal GetMerchantGroupCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
    /// <summary>
    /// Handler for a completed GetIqaConfiguration call.
    /// </summary>
    public delegate void GetIqaConfigurationCompletedEventHandler(object sender, GetIqaConfigurationCompletedEventArgs e);
    public partial class GetIqaConfigurationCompletedEventArgs : ProxyCompletedEventArgs<Syrinex.Direct.DepositGateway.Configuration.IqaConfiguration> {
        /// <summary>
        /// The typed result is an IqaConfiguration object.
        /// </summary>
        internal GetIqaConfigurationCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
    /// <summary>
    /// Handler for a completed GetInstitutionByName call, matching
    /// IDGConfig.GetInstitutionByName(name).
    /// </summary>
    public delegate void GetInstitutionByNameCompletedEventHandler(object sender, GetInstitutionByNameCompletedEventArgs e);
    public partial class GetInstitutionByNameCompletedEventArgs : ProxyCompletedEventArgs<Syrinex.Direct.DepositGateway.Configuration.Institution> {
        /// <summary>
        /// The typed result is an Institution, the same type GetInstitution yields by id.
        /// </summary>
        internal GetInstitutionByNameCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
    /// <summary>
    /// Handler for a completed GetDepositFields call, matching the parameterless
    /// IDGConfig.GetDepositFields().
    /// </summary>
    public delegate void GetDepositFieldsCompletedEventHandler(object sender, GetDepositFieldsCompletedEventArgs e);
    public partial class GetDepositFieldsCompletedEventArgs : ProxyCompletedEventArgs<string[]> {
        /// <summary>
        /// The typed result is a string array, as in the synchronous call.
        /// </summary>
        internal GetDepositFieldsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
    /// <summary>
    /// Handler for a completed GetDepositItemFields call; the synchronous form takes a schema name.
    /// </summary>
    public delegate void GetDepositItemFieldsCompletedEventHandler(object sender, GetDepositItemFieldsCompletedEventArgs e);
    public partial class GetDepositItemFieldsCompletedEventArgs : ProxyCompletedEventArgs<string[]> {
        /// <summary>
        /// The typed result is a string array, the same type as GetDepositFields.
        /// </summary>
        internal GetDepositItemFieldsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
    /// <summary>
    /// Handler for a completed GetMerchantConfiguration call.
    /// </summary>
    public delegate void GetMerchantConfigurationCompletedEventHandler(object sender, GetMerchantConfigurationCompletedEventArgs e);
    public partial class GetMerchantConfigurationCompletedEventArgs : ProxyCompletedEventArgs<Syrinex.Direct.DepositGateway.Configuration.MerchantWebClientConfiguration> {
        /// <summary>
        /// The typed result is a MerchantWebClientConfiguration.
        /// </summary>
        internal GetMerchantConfigurationCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
    /// <summary>
    /// Handler for a completed GetWorkTypeListByDepositGroup call, matching
    /// IDGConfig.GetWorkTypeListByDepositGroup(depositGroupId).
    /// </summary>
    public delegate void GetWorkTypeListByDepositGroupCompletedEventHandler(object sender, GetWorkTypeListByDepositGroupCompletedEventArgs e);
    public partial class GetWorkTypeListByDepositGroupCompletedEventArgs : ProxyCompletedEventArgs<Syrinex.Direct.WorkType[]> {
        /// <summary>
        /// The typed result is a WorkType array.
        /// </summary>
        internal GetWorkTypeListByDepositGroupCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
    /// <summary>
    /// Handler for a completed GetWorkTypeListByBranchName call, the branch-name form of the work
    /// type lookup.
    /// </summary>
    public delegate void GetWorkTypeListByBranchNameCompletedEventHandler(object sender, GetWorkTypeListByBranchNameCompletedEventArgs e);
    public partial class GetWorkTypeListByBranchNameCompletedEventArgs : ProxyCompletedEventArgs<Syrinex.Direct.WorkType[]> {
        /// <summary>
        /// The typed result is a WorkType array, the same type as the deposit group lookup.
        /// </summary>
        internal GetWorkTypeListByBranchNameCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
    /// <summary>
    /// Handler for a completed AddAchOptOutAccount call.
    /// </summary>
    public delegate void AddAchOptOutAccountCompletedEventHandler(object sender, AddAchOptOutAccountCompletedEventArgs e);
    public partial class AddAchOptOutAccountCompletedEventArgs : ProxyCompletedEventArgs<bool> {
        /// <summary>
        /// The typed result is a bool.
        /// </summary>
        internal AddAchOptOutAccountCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
    /// <summary>
    /// Handler for a completed RemoveAchOptOutAccount call, the counterpart of AddAchOptOutAccount.
    /// </summary>
    public delegate void RemoveAchOptOutAccountCompletedEventHandler(object sender, RemoveAchOptOutAccountCompletedEventArgs e);
    public partial class RemoveAchOptOutAccountCompletedEventArgs : ProxyCompletedEventArgs<bool> {
        /// <summary>
        /// The typed result is a bool, as with the add call.
        /// </summary>
        internal RemoveAchOptOutAccountCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
    /// <summary>
    /// Handler for a completed GetAchOptOutAccounts call, matching
    /// IDGConfig.GetAchOptOutAccounts(entityId).
    /// </summary>
    public delegate void GetAchOptOutAccountsCompletedEventHandler(object sender, GetAchOptOutAccountsCompletedEventArgs e);
    public partial class GetAchOptOutAccountsCompletedEventArgs : ProxyCompletedEventArgs<Syrinex.Ach.OptOut.AchOptOutAccount[]> {
        /// <summary>
        /// The typed result is an AchOptOutAccount array.
        /// </summary>
        internal GetAchOptOutAccountsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
    /// <summary>
    /// Handler for a completed SearchAchOptOutAccounts call; the synchronous form takes an entity
    /// id with a routing and an account number.
    /// </summary>
    public delegate void SearchAchOptOutAccountsCompletedEventHandler(object sender, SearchAchOptOutAccountsCompletedEventArgs e);
    public partial class SearchAchOptOutAccountsCompletedEventArgs : ProxyCompletedEventArgs<Syrinex.Ach.OptOut.AchOptOutAccount[]> {
        /// <summary>
        /// The typed result is an AchOptOutAccount array, the same type GetAchOptOutAccounts
        /// returns.
        /// </summary>
        internal SearchAchOptOutAccountsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
    /// <summary>
    /// Handler for a completed GetDuplicateOptOutAccounts call, matching
    /// IDGConfig.GetDuplicateOptOutAccounts(institutionId).
    /// </summary>
    public delegate void GetDuplicateOptOutAccountsCompletedEventHandler(object sender, GetDuplicateOptOutAccountsCompletedEventArgs e);
    public partial class GetDuplicateOptOutAccountsCompletedEventArgs : ProxyCompletedEventArgs<Syrinex.Direct.DepositGateway.Configuration.DuplicateOptOutAccount[]> {
        /// <summary>
        /// The typed result is a DuplicateOptOutAccount array.
        /// </summary>
        internal GetDuplicateOptOutAccountsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
    /// <summary>
    /// Handler for a completed GetClientBranchConfiguration call, matching
    /// IDGConfig.GetClientBranchConfiguration(branchName).
    /// </summary>
    public delegate void GetClientBranchConfigurationCompletedEventHandler(object sender, GetClientBranchConfigurationCompletedEventArgs e);
    public partial class GetClientBranchConfigurationCompletedEventArgs : ProxyCompletedEventArgs<Syrinex.Direct.DepositGateway.Configuration.BranchConfiguration> {
        /// <summary>
        /// The typed result is a BranchConfiguration.
        /// </summary>
        internal GetClientBranchConfigurationCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
    /// <summary>
    /// Handler for a completed GetApiBranchConfiguration call, the API counterpart of
    /// GetClientBranchConfiguration.
    /// </summary>
    public delegate void GetApiBranchConfigurationCompletedEventHandler(object sender, GetApiBranchConfigurationCompletedEventArgs e);
    public partial class GetApiBranchConfigurationCompletedEventArgs : ProxyCompletedEventArgs<Syrinex.Direct.DepositGateway.Configuration.BranchConfiguration> {
        /// <summary>
        /// The typed result is a BranchConfiguration, the same type as the client form.
        /// </summary>
        internal GetApiBranchConfigurationCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
    /// <summary>
    /// Handler for a completed GetBranchProfileFileBytes call.
    /// </summary>
    public delegate void GetBranchProfileFileBytesCompletedEventHandler(object sender, GetBranchProfileFileBytesCompletedEventArgs e);
    public partial class GetBranchProfileFileBytesCompletedEventArgs : ProxyCompletedEventArgs<byte[]> {
        /// <summary>
        /// The typed result is a raw byte array.
        /// </summary>
        internal GetBranchProfileFileBytesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
    /// <summary>
    /// Handler for a completed GetBranchProfileByName call, matching
    /// IDGConfig.GetBranchProfileByName(profileName).
    /// </summary>
    public delegate void GetBranchProfileByNameCompletedEventHandler(object sender, GetBranchProfileByNameCompletedEventArgs e);
    public partial class GetBranchProfileByNameCompletedEventArgs : ProxyCompletedEventArgs<Syrinex.Direct.DepositGateway.Configuration.BranchProfile> {
        /// <summary>
        /// The typed result is a BranchProfile.
        /// </summary>
        internal GetBranchProfileByNameCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
    /// <summary>
    /// Handler for a completed GetBranchProfile call.
    /// </summary>
    public delegate void GetBranchProfileCompletedEventHandler(object sender, GetBranchProfileCompletedEventArgs e);
    public partial class GetBranchProfileCompletedEventArgs : ProxyCompletedEventArgs<Syrinex.Direct.DepositGateway.Configuration.BranchProfile> {
        /// <summary>
        /// The typed result is a BranchProfile, the same type as the by-name lookup.
        /// </summary>
        internal GetBranchProfileCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
    /// <summary>
    /// Handler for a completed IsClientBranchConfigurationUpToDate call.
    /// </summary>
    public delegate void IsClientBranchConfigurationUpToDateCompletedEventHandler(object sender, IsClientBranchConfigurationUpToDateCompletedEventArgs e);
    public partial class IsClientBranchConfigurationUpToDateCompletedEventArgs : ProxyCompletedEventArgs<bool> {
        /// <summary>
        /// The typed result is the bool answer of the check.
        /// </summary>
        internal IsClientBranchConfigurationUpToDateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
    /// <summary>
    /// Handler for a completed IsApiBranchConfigurationUpToDate call, the API counterpart of the
    /// client check.
    /// </summary>
    public delegate void IsApiBranchConfigurationUpToDateCompletedEventHandler(object sender, IsApiBranchConfigurationUpToDateCompletedEventArgs e);
    public partial class IsApiBranchConfigurationUpToDateCompletedEventArgs : ProxyCompletedEventArgs<bool> {
        /// <summary>
        /// The typed result is a bool, as with the client check.
        /// </summary>
        internal IsApiBranchConfigurationUpToDateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
    /// <summary>
    /// Handler for a completed GetMerchantAccountsByMerchant call, the merchant-wide form of
    /// GetMerchantAccountsByUserName.
    /// </summary>
    public delegate void GetMerchantAccountsByMerchantCompletedEventHandler(object sender, GetMerchantAccountsByMerchantCompletedEventArgs e);
    public partial class GetMerchantAccountsByMerchantCompletedEventArgs : ProxyCompletedEventArgs<Syrinex.Direct.DepositGateway.Configuration.MerchantAccount[]> {
        /// <summary>
        /// The typed result is a MerchantAccount array, the same type as the user-name lookup.
        /// </summary>
        internal GetMerchantAccountsByMerchantCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
    /// <summary>
    /// Handler for a completed GetAllATMProfiles call.
    /// </summary>
    public delegate void GetAllATMProfilesCompletedEventHandler(object sender, GetAllATMProfilesCompletedEventArgs e);
    public partial class GetAllATMProfilesCompletedEventArgs : ProxyCompletedEventArgs<Syrinex.Direct.DepositGateway.Configuration.ATMProfilesWithProperties[]> {
        /// <summary>
        /// The typed result is an ATMProfilesWithProperties array.
        /// </summary>
        internal GetAllATMProfilesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
    /// <summary>
    /// Handler for a completed GetATMProfile call.
    /// </summary>
    public delegate void GetATMProfileCompletedEventHandler(object sender, GetATMProfileCompletedEventArgs e);
    public partial class GetATMProfileCompletedEventArgs : ProxyCompletedEventArgs<Syrinex.Direct.DepositGateway.Configuration.GetATMProfileResponse> {
        /// <summary>
        /// The typed result is a GetATMProfileResponse object, not a bare profile.
        /// </summary>
        internal GetATMProfileCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
    /// <summary>
    /// Handler for a completed GetATMDevice call.
    /// </summary>
    public delegate void GetATMDeviceCompletedEventHandler(object sender, GetATMDeviceCompletedEventArgs e);
    public partial class GetATMDeviceCompletedEventArgs : ProxyCompletedEventArgs<System.Guid> {
        /// <summary>
        /// The typed result is a Guid, not a device object.
        /// </summary>
        internal GetATMDeviceCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
    /// <summary>
    /// Handler for a completed GetAllRolesByInstitution call.
    /// </summary>
    public delegate void GetAllRolesByInstitutionCompletedEventHandler(object sender, GetAllRolesByInstitutionCompletedEventArgs e);
    public partial class GetAllRolesByInstitutionCompletedEventArgs : ProxyCompletedEventArgs<string[]> {
        /// <summary>
        /// The typed result is a string array.
        /// </summary>
        internal GetAllRolesByInstitutionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
    /// <summary>
    /// Handler for a completed AddRolesToInstitution call.
    /// </summary>
    public delegate void AddRolesToInstitutionCompletedEventHandler(object sender, AddRolesToInstitutionCompletedEventArgs e);
    public partial class AddRolesToInstitutionCompletedEventArgs : ProxyCompletedEventArgs<bool> {
        /// <summary>
        /// The typed result is a bool.
        /// </summary>
        internal AddRolesToInstitutionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
    /// <summary>
    /// Handler for a completed RemoveRolesFromInstitution call, the counterpart of
    /// AddRolesToInstitution.
    /// </summary>
    public delegate void RemoveRolesFromInstitutionCompletedEventHandler(object sender, RemoveRolesFromInstitutionCompletedEventArgs e);
    public partial class RemoveRolesFromInstitutionCompletedEventArgs : ProxyCompletedEventArgs<bool> {
        /// <summary>
        /// The typed result is a bool, as with the add call.
        /// </summary>
        internal RemoveRolesFromInstitutionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
    /// <summary>
    /// Handler for a completed GetApprovalProfileById call.
    /// </summary>
    public delegate void GetApprovalProfileByIdCompletedEventHandler(object sender, GetApprovalProfileByIdCompletedEventArgs e);
    public partial class GetApprovalProfileByIdCompletedEventArgs : ProxyCompletedEventArgs<Syrinex.Direct.DepositGateway.Configuration.ApprovalProfile> {
        /// <summary>
        /// The typed result is an ApprovalProfile.
        /// </summary>
        internal GetApprovalProfileByIdCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
    /// <summary>
    /// Handler for a completed GetMerchantUserDeviceByClientId call.
    /// </summary>
    public delegate void GetMerchantUserDeviceByClientIdCompletedEventHandler(object sender, GetMerchantUserDeviceByClientIdCompletedEventArgs e);
    public partial class GetMerchantUserDeviceByClientIdCompletedEventArgs : ProxyCompletedEventArgs<Syrinex.Direct.DepositGateway.Configuration.MerchantUserDevice> {
        /// <summary>
        /// The typed result is a MerchantUserDevice.
        /// </summary>
        internal GetMerchantUserDeviceByClientIdCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
    /// <summary>
    /// Handler for a completed AddEmailNotificationForResetAndChangePwordForMFA call, matching the
    /// IDGConfig method that takes a pword, a recipient and a scope instance id.
    /// </summary>
    public delegate void AddEmailNotificationForResetAndChangePwordForMFACompletedEventHandler(object sender, AddEmailNotificationForResetAndChangePwordForMFACompletedEventArgs e);
    public partial class AddEmailNotificationForResetAndChangePwordForMFACompletedEventArgs : ProxyCompletedEventArgs<bool> {
        /// <summary>
        /// The typed result is a bool, as the synchronous method returns.
        /// </summary>
        internal AddEmailNotificationForResetAndChangePwordForMFACompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
    /// <summary>
    /// Handler for a completed AddEmailNotificationForResetAndChangePword call, the form without
    /// ForMFA.
    /// </summary>
    public delegate void AddEmailNotificationForResetAndChangePwordCompletedEventHandler(object sender, AddEmailNotificationForResetAndChangePwordCompletedEventArgs e);
    public partial class AddEmailNotificationForResetAndChangePwordCompletedEventArgs : ProxyCompletedEventArgs<bool> {
        /// <summary>
        /// The typed result is a bool, the same type as the ForMFA call.
        /// </summary>
        internal AddEmailNotificationForResetAndChangePwordCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
}
