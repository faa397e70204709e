/*
 * Wraps configuration and deposit lookups so that each one goes through a delegate built by
 * Memoizer.Memoize over a shared dictionary, and adds an extension that sends a deposit as XML.
 * CachedConfigurationProvider holds the dictionary, an IDGConfig and an IDGDeposit. Each lookup
 * method builds its delegate on its first call, stores it in a private field and invokes that
 * field on every later call. Most lookups bind to IDGConfig methods; the two GetDepositGroup
 * overloads bind to IDGDeposit, and the MFA email method binds directly without Memoizer.
 * DGClientExtensions turns a DepositTransmission into XML before passing it to the service's
 * string overload.
 */
using System;
using System.Collections;
using System.Configuration;
using Syrinex.Ach.OptOut;
using Syrinex.Direct.DepositGateway.Configuration;
using Syrinex.Direct.DepositGateway.Core;
using Syrinex.Direct.DepositGateway.Services.Clients;
using Syrinex.Direct.Utility;
using Branch = Syrinex.Direct.DepositGateway.Configuration.Branch;

namespace Syrinex.Direct.DepositGateway.Services
{
    /// <summary>
    /// Set the three public fields before the first lookup of each kind. The delegate built on that
    /// first call captures the Cache reference and the ConfigProvider or DepositWebService instance
    /// as they are at that moment. Assigning a new value to any of these fields afterwards changes
    /// nothing for lookups already built, only for lookups whose first call comes later.
    /// </summary>
    public class CachedConfigurationProvider
    {
        /// <summary>
        /// This one dictionary is passed to every Memoizer.Memoize call in the class, so every
        /// memoized lookup here receives the same instance.
        /// </summary>
        public IDictionary Cache;
        public IDGConfig ConfigProvider;
        public IDGDeposit DepositWebService;

        #region function delegates

        /// <summary>
        /// Each field holds the delegate that its lookup method builds on first use; null means
        /// that lookup has not yet been called on this instance. The type arguments list the inputs
        /// and then the result, so Function&lt;Guid, string, MerchantAccount[]&gt; takes a Guid and
        /// a string and returns MerchantAccount[].
        /// </summary>
        private Function<Guid, BranchGroup> _getGroup;
        private Function<Guid, WorkType[]> _getWorkTypeListByDepositGroup;
        private Function<Guid, LightWeightConfigObject[]> _getBranchesByBranchGroup;
        /// <summary>
        /// Backs GetDepositGroup(Guid); the string overload uses _getDepositGroup, which is
        /// declared near the end of the class.
        /// </summary>
        private Function<Guid, DepositGroup> GetDepositGroupDel;
        private Function<Guid, DeviceConfiguration> _getDeviceConfiguration;
        private Function<Guid, Institution> _getInstitution;
        private Function<LightWeightConfigObject[]> _getCountriesData;
        private Function<Guid, MerchantLocation[]> _getMerchantLocations;
        private Function<Guid, DisplayConfiguration> _getDisplayConfiguration;
        private Function<Guid, LightWeightConfigObject[]> _getBranchGroupsByInstitution;
        private Function<Guid, Scanner> _getScanner;
        private Function<Guid, MerchantGroup> _getMerchantGroup;
        private Function<Guid, MerchantLocation> _getClientLocation;
        private Function<Guid, string, MerchantAccount[]> _getMerchantAccountsByUserName;
        private Function<Guid, AchOptOutAccount[]> _getAchOptOutAccounts;
        private Function<Guid, DuplicateOptOutAccount[]> _getDuplicateOptOutAccounts;
        private Function<Guid, int> _getMerchantClientSequencePrefix;
        private Function<Guid, string, string, AchOptOutAccount[]> _searchAchOptOutAccounts;
        private Function<string[]> _getDepositFields;
        private Function<string, string[]> _getDepositItemFields;
        private Function<string, Scanner> _getScannerByName;

        #endregion



        /// <summary>
        /// Only stores the references; no delegate is built and no service is called until a lookup
        /// method runs.
        /// </summary>
        public CachedConfigurationProvider(IDictionary cache, IDGConfig config, IDGDeposit deposit)
        {
            Cache = cache;
            ConfigProvider = config;
            DepositWebService = deposit;
        }



        #region Interace methods

        /// <summary>
        /// Every lookup below follows the same steps. If its field is null, it wraps the service
        /// method through Memoizer.Memoize with Cache and keeps the result in the field. It then
        /// calls the stored delegate with the arguments it was given.
        /// </summary>
        public Scanner GetScannerByName(string scannerName)
        {
            if (_getScannerByName == null)
        {
                _getScannerByName = Memoizer.Memoize<string, Scanner>(Cache, ConfigProvider.GetScannerByName);
            }
            return _getScannerByName(scannerName);
        }

        public Scanner GetClientScanner(Guid clientId)
        {
            if (_getScanner == null)
            {
                _getScanner = Memoizer.Memoize<Guid, Scanner>(Cache, ConfigProvider.GetClientScanner);
            }
            return _getScanner(clientId);
        }

        public MerchantGroup GetMerchantGroup(Guid merchantGroupId)
        {
            if (_getMerchantGroup == null)
            {
                _getMerchantGroup = Memoizer.Memoize<Guid, MerchantGroup>(Cache, ConfigProvider.GetMerchantGroup);
            }
            return _getMerchantGroup(merchantGroupId);
        }

        public MerchantLocation GetClientLocation(Guid clientId)
        {
            if (_getClientLocation == null)
            {
                _getClientLocation = Memoizer.Memoize<Guid, MerchantLocation>(Cache, ConfigProvider.GetClientLocation);
            }
            return _getClientLocation(clientId);
        }

        /// <summary>
        /// No input is passed, so the zero-argument Memoize overload wraps GetDepositFields.
        /// </summary>
        public string[] GetDepositFields()
        {
            if (_getDepositFields == null)
            {
                _getDepositFields = Memoizer.Memoize<string[]>(Cache, ConfigProvider.GetDepositFields);
            }
            return _getDepositFields();
        }

        public string[] GetDepositItemFields(string schemaName)
        {
            if (_getDepositItemFields == null)
            {
                _getDepositItemFields = Memoizer.Memoize<string, string[]>(Cache, ConfigProvider.GetDepositItemFields);
            }
            return _getDepositItemFields(schemaName);
        }

        /// <summary>
        /// Both merchantId and userName go to the two-input Memoize overload, so the delegate
        /// receives them together as a pair.
        /// </summary>
        public MerchantAccount[] GetMerchantAccountsByUserName(Guid merchantId, string userName)
        {
            if (_getMerchantAccountsByUserName == null)
            {
                _getMerchantAccountsByUserName =
                    Memoizer.Memoize<Guid, string, MerchantAccount[]>(Cache, ConfigProvider.GetMerchantAccountsByUserName);
            }
            return _getMerchantAccountsByUserName(merchantId, userName);
        }

        public int GetMerchantClientSequencePrefix(Guid clientId)
        {
            if (_getMerchantClientSequencePrefix == null)
            {
                _getMerchantClientSequencePrefix =
                    Memoizer.Memoize<Guid, int>(Cache, ConfigProvider.GetMerchantClientSequencePrefix);
            }
            return _getMerchantClientSequencePrefix(clientId);
        }

        public AchOptOutAccount[] GetAchOptOutAccounts(Guid entityId)
        {
            if (_getAchOptOutAccounts == null)
            {
                _getAchOptOutAccounts = Memoizer.Memoize<Guid, AchOptOutAccount[]>(Cache, ConfigProvider.GetAchOptOutAccounts);
            }
            return _getAchOptOutAccounts(entityId);
        }

        /// <summary>
        /// All three arguments go to the three-input overload, so a search with the same entity but
        /// a different routing or account number is a different input to the memoized delegate.
        /// </summary>
        public AchOptOutAccount[] SearchAchOptOutAccounts(Guid entityId, string routingNumber, string accountNumber)
        {
            if (_searchAchOptOutAccounts == null)
            {
                _searchAchOptOutAccounts =
                    Memoizer.Memoize<Guid, string, string, AchOptOutAccount[]>(Cache, ConfigProvider.SearchAchOptOutAccounts);
            }
            return _searchAchOptOutAccounts(entityId, routingNumber, accountNumber);
        }

        public DuplicateOptOutAccount[] GetDuplicateOptOutAccounts(Guid institutionId)
        {
            if (_getDuplicateOptOutAccounts == null)
            {
                _getDuplicateOptOutAccounts =
                    Memoizer.Memoize<Guid, DuplicateOptOutAccount[]>(Cache, ConfigProvider.GetDuplicateOptOutAccounts);
            }
            return _getDuplicateOptOutAccounts(institutionId);
        }

        public MerchantLocation[] GetMerchantLocations(Guid merchantId)
        {
            if (_getMerchantLocations == null)
            {
                _getMerchantLocations =
                    Memoizer.Memoize<Guid, MerchantLocation[]>(Cache, ConfigProvider.GetMerchantLocations);
            }

            return _getMerchantLocations(merchantId);
        }

        public DisplayConfiguration GetDisplayConfiguration(Guid id)
        {
            if (_getDisplayConfiguration == null)
            {
                _getDisplayConfiguration = Memoizer.Memoize<Guid, DisplayConfiguration>(Cache, ConfigProvider.GetDisplayConfiguration);
            }
            return _getDisplayConfiguration(id);
        }

        public LightWeightConfigObject[] GetBranchGroupsByInstitution(Guid id)
        {
            if (_getBranchGroupsByInstitution == null)
            {
                _getBranchGroupsByInstitution =
                    Memoizer.Memoize<Guid, LightWeightConfigObject[]>(Cache, ConfigProvider.GetBranchGroupsByInstitution);
            }
            return _getBranchGroupsByInstitution(id);
        }

        /// <summary>
        /// Looks up by user name through IDGDeposit.GetDepositGroupByUser, not ConfigProvider, and
        /// uses _getDepositGroup. The Guid overload below has its own field, so the two overloads
        /// never share a delegate.
        /// </summary>
        public DepositGroup GetDepositGroup(string userName)
        {
            if (_getDepositGroup == null)
            {
                _getDepositGroup = Memoizer.Memoize<string, DepositGroup>(Cache, DepositWebService.GetDepositGroupByUser);
            }
            return _getDepositGroup(userName);
        }

        /// <summary>
        /// Goes to IDGDeposit.GetDepositGroup by id and shares only the Cache with the user-name
        /// overload.
        /// </summary>
        public DepositGroup GetDepositGroup(Guid id)
        {
            if (GetDepositGroupDel == null)
            {
                GetDepositGroupDel = Memoizer.Memoize<Guid, DepositGroup>(Cache, DepositWebService.GetDepositGroup);
            }
            return GetDepositGroupDel(id);
        }

        public LightWeightConfigObject[] GetBranchesByBranchGroup(Guid branchGroupId)
        {
            if (_getBranchesByBranchGroup == null)
            {
                _getBranchesByBranchGroup =
                    Memoizer.Memoize<Guid, LightWeightConfigObject[]>(Cache, ConfigProvider.GetBranchesByBranchGroup);
            }

            return _getBranchesByBranchGroup(branchGroupId);
        }

        public WorkType[] GetWorkTypeListByDepositGroup(Guid depositGroupId)
        {
            if (_getWorkTypeListByDepositGroup == null)
            {
                _getWorkTypeListByDepositGroup =
                    Memoizer.Memoize<Guid, WorkType[]>(Cache, ConfigProvider.GetWorkTypeListByDepositGroup);
            }

            return _getWorkTypeListByDepositGroup(depositGroupId);
        }

        public DeviceConfiguration GetDeviceConfiguration(Guid id)
        {
            if (_getDeviceConfiguration == null)
            {
                _getDeviceConfiguration = Memoizer.Memoize<Guid, DeviceConfiguration>(Cache, ConfigProvider.GetDeviceConfiguration);
            }
            return _getDeviceConfiguration(id);
        }

        public Institution GetInstitution(Guid id)
        {
            if (_getInstitution == null)
            {
                _getInstitution = Memoizer.Memoize<Guid, Institution>(Cache, ConfigProvider.GetInstitution);
            }
            return _getInstitution(id);
        }

        /// <summary>
        /// Uses _getInstitutionByName, which is declared at the end of the class with the other
        /// late fields.
        /// </summary>
        public Institution GetInstitutionByName(string name)
        {
            if (_getInstitutionByName == null)
            {
                _getInstitutionByName = Memoizer.Memoize<string, Institution>(Cache, ConfigProvider.GetInstitutionByName);
            }
            return _getInstitutionByName(name);
        }

        public LightWeightConfigObject[] GetCountriesData()
        {
            if (_getCountriesData == null)
            {
                _getCountriesData = Memoizer.Memoize<LightWeightConfigObject[]>(Cache, ConfigProvider.GetCountriesData);
            }

            return _getCountriesData();
        }

        /// <summary>
        /// Unlike the lookups, this binds ConfigProvider's method directly with no Memoizer and no
        /// Cache, so every call reaches the service and its bool result is returned as is. The
        /// field only saves re-creating the delegate on each call.
        /// </summary>
        public bool AddEmailNotificationForResetAndChangePwordForMFA(string pword, string emailTo, Guid scopeInstanceId)
        {
            if (_addEmailNotificationForResetAndChangePwordForMFA == null)
            {
                _addEmailNotificationForResetAndChangePwordForMFA = ConfigProvider.AddEmailNotificationForResetAndChangePwordForMFA;
            }
            return _addEmailNotificationForResetAndChangePwordForMFA(pword, emailTo, scopeInstanceId);
        }

        /// <summary>
        /// Asks for the inherited form, so GetBranch("X") returns the same as GetBranch("X", true).
        /// </summary>
        public Branch GetBranch(string name)
        {
            return GetBranch(name, true);
        }

        /// <summary>
        /// Both name and inherited go into the two-input memoized GetBranchByName, so the same name
        /// with true and with false are distinct inputs.
        /// </summary>
        public Branch GetBranch(string name, bool inherited)
        {
            if (_getBranch == null)
            {
                _getBranch = Memoizer.Memoize<string, bool, Branch>(Cache, ConfigProvider.GetBranchByName);
            }
            return _getBranch(name, inherited);
        }

        /// <summary>
        /// Wraps ConfigProvider.GetBranchGroup and returns a BranchGroup.
        /// </summary>
        public BranchGroup GetGroup(Guid id)
        {
            if (_getGroup == null)
            {
                _getGroup = Memoizer.Memoize<Guid, BranchGroup>(Cache, ConfigProvider.GetBranchGroup);
            }
            return _getGroup(id);
        }

        #endregion

        /// <summary>
        /// Delegate fields for the user-name deposit group, institution-by-name, branch and MFA
        /// email methods. They follow the same null-until-first-call rule as the fields at the top
        /// of the class.
        /// </summary>
        private Function<string, DepositGroup> _getDepositGroup;
        private Function<string, Institution> _getInstitutionByName;
        private Function<string, bool, Branch> _getBranch;
        private Function<string, string, Guid, bool> _addEmailNotificationForResetAndChangePwordForMFA;

    }

    public static class DGClientExtensions
    {
        #region extension methods

        /// <summary>
        /// Calls ToXml on the transmission and forwards the result, together with userName, to the
        /// service's TransmitDeposit.
        /// </summary>
        public static void TransmitDeposit(this IDGDeposit depositService, string userName, DepositTransmission transmission)
        {
            depositService.TransmitDeposit(userName, transmission.ToXml());
        }

        #endregion
    }

    internal class MemoPostDataClassesDataContext
    {
    }

   
}
