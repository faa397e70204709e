/*
 * Supplies branch resources from XML files and wraps every resource pack in a proxy that renames a
 * few display-profile keys. When code asks for a key such as DisplayProfile.Id, the proxy looks up
 * DisplayProfile.ItemId in the underlying pack. It also lists the code-side name among the pack's
 * keys whenever the mapped key exists. All other keys, plus the culture, display name and key
 * properties, pass straight through.
 */
using System.Collections.Generic;
using System.Linq;
using Syrinex.EvvaDex.Resourcing;

namespace Syrinex.Direct.Branch
{
    public class BranchXmlFileResourceManager : Syrinex.EvvaDex.Resourcing.XmlFileResourceManager
    {
        public const string TellerResourceSetName = "Teller";
        public const string BranchResourceSetName = "Branch";

        public const string ResourcesDirectory = "Resources";

        public BranchXmlFileResourceManager()
            : base()
        {
        }
        #region RedirectedResourcePacks

        public override IResourcePack ResourcePack
        {
            get
            {
                // A new proxy wraps the base pack on each read, so the redirection table is
                // rebuilt every time.
                return new ResourcePackProxy(base.ResourcePack);
            }
        }

        public class ResourcePackProxy : IResourcePack, IHasKey<string>
        {
            private Dictionary<string, string> Redirection;
            private IResourcePack Target;

            public ResourcePackProxy(IResourcePack target)
            {
                Target = target;
                // Six fixed pairs; ToDictionary would throw if two pairs shared a KeyFromCode.
                Redirection = new[]
                {
                    new { KeyFromCode = "DisplayProfile.Id"               , KeyInResource = "DisplayProfile.ItemId" },
                    new { KeyFromCode = "DisplayProfile.Status"           , KeyInResource = "DisplayProfile.AnalysisStatus" },
                    new { KeyFromCode = "DisplayProfile.Created"          , KeyInResource = "DisplayProfile.CapturedProcessingDate" },
                    new { KeyFromCode = "DisplayProfile.Cancelled"        , KeyInResource = "DisplayProfile.IsCancelled" },
                    new { KeyFromCode = "DisplayProfile.ProcessingDate"   , KeyInResource = "DisplayProfile.CurrentProcessingDate" },
                    new { KeyFromCode = "DisplayProfile.FormattedAmount"  , KeyInResource = "DisplayProfile.Amount" }
                }.ToDictionary(a => a.KeyFromCode, a => a.KeyInResource);
            }

            #region IResourcePack Members

            public IEnumerable<string> GetKeys()
            {
                var keys = Target.GetKeys().ToList();
                // The keys are copied into a list so the target is enumerated only once. The
                // result keeps every original key and appends each alias whose mapped key is
                // present, e.g. a pack holding DisplayProfile.Amount also reports
                // DisplayProfile.FormattedAmount.
                return keys
                    .Concat(
                        from key in Redirection.Keys
                        where keys.Any(k => k == Redirection[key])
                        select key);
            }

            public ResourceEntry<T> GetResource<T>(string key, T valueIfNotFound)
            {
                // A mapped key is looked up by its resource name. Asking for DisplayProfile.ItemId
                // directly still works, and unmapped keys go through unchanged.
                return Target.GetResource<T>(
                    Redirection.ContainsKey(key) ? Redirection[key] : key,
                    valueIfNotFound);
            }

            public ResourceEntry<T> GetResource<T>(string key)
            {
                return GetResource<T>(key, default(T));
            }

            #endregion

            #region IHasKey<string> Members

            public string Key
            {
                // Requires the wrapped pack to implement IHasKey<string>; otherwise the cast
                // throws InvalidCastException.
                get { return ((IHasKey<string>)Target).Key; }
            }

            #endregion

            #region IResourcePack Members

            public string CultureName
            {
                get { return Target.CultureName; }
            }

            public string DisplayName
            {
                get { return Target.DisplayName; }
            }

            #endregion
        }

        #endregion
    }
}
