/*
 * Builds a branch data repository whose cache lives at a given path. Every submit rule is relaxed
 * except offline-run submission, which stays disabled.
 */
using Syrinex.Direct.Configuration;
using Syrinex.Direct.Client;

namespace Syrinex.Direct.Branch.ClientService
{
    public class ClientUploadRepository
        : BranchDataRepository
    {
        public ClientUploadRepository(string dataPath, IEngineAdapter adapter, bool dataProtection, int cacheLifeDays)
            :base(adapter, new ClientCacheManager())
        {
            Cache.CachePath = dataPath;
            Cache.EnableDataProtection = dataProtection;
            Cache.DataProtectionEntropy = "<CACHE_DATA_PROTECTION_ENTROPY>";
            AllowFailedItemSubmit = true;
            AllowOutOfBalanceSubmit = true;
            AllowTypeErrorItemSubmit = true;
            AllowZeroItemSubmit = true;
            AllowZeroAmountOverride = true;
            Cache.AllowOfflineRunSubmit = false;
            Cache.CacheLifeDays = cacheLifeDays;
        }

        /// <summary>
        /// Pulls the cache path, adapter, data-protection flag and cache duration from the branch
        /// configuration. A null anywhere along these property chains throws before the cache is
        /// set up.
        /// </summary>
        public ClientUploadRepository(BranchConfigurationRepository branchConfig)
            :this(branchConfig.InstalledSettings.DataCachePath, branchConfig.Adapter, branchConfig.BranchConfig.DeviceConfiguration.EnableDataProtection, branchConfig.BranchConfig.BranchProfile.BranchClientSettings.CacheDurationDays)
        {
        }
    }
}
