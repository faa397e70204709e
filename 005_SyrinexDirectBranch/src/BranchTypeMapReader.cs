/*
 * Creates an object of the type named under a key in a configured type map, and returns the
 * caller's default when the entry is missing, has a blank type name or fails to instantiate.
 */
using Syrinex.Direct.Configuration;
using System;
using System.Diagnostics;

namespace Syrinex.Direct.Branch
{
    public class BranchTypeMapReader
    {
        private TypeMapConfigurationSection _Config;
        public BranchTypeMapReader(TypeMapConfigurationSection config)
        {
            _Config = config;
        }

        public T TryCreateInstance<T>(string key, T valueIfNotFound)
        {
            var type = _Config.Types[key];
            if (!(type is null) && !string.IsNullOrEmpty(type.FullTypeName))
            {
                try
                {
                    // An unresolvable type name, a missing parameterless constructor or a failed
                    // cast to T all throw here, and the method then returns the default.
                    return (T)Activator.CreateInstance(Type.GetType(type.FullTypeName));
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex.ToString());
                    Auditor.LogError(ex);
                }
            }

            return valueIfNotFound;
        }
    }
}
