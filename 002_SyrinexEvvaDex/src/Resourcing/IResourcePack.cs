/*
 * Contract for a resource pack, itself keyed by a string, that returns typed entries by string
 * key, lists its keys, and reports a culture name and display name.
 */
using System.Collections.Generic;
using Syrinex.EvvaDex.Resourcing.Filters;

namespace Syrinex.EvvaDex.Resourcing {
    public interface IResourcePack : IHasKey<string> {
        ResourceEntry<T> GetResource<T>(string key);
        ResourceEntry<T> GetResource<T>(string key, T valueIfNotFound);
        IEnumerable<string> GetKeys();

        string CultureName { get; }
        string DisplayName { get; }
    }
}
