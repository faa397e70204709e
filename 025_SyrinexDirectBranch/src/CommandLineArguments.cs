/*
 * Turns command line tokens of the form flag-value into a CommandLineArguments object. FromArray
 * starts from the defaults of every known flag, overlays the recognised tokens, and then derives
 * IsIsolated from whether an isolation key was supplied.
 */
using System.Collections.Generic;
using System.Linq;
namespace Syrinex.Direct.Branch {
    using System.Collections;
    using System.Diagnostics;
    using System.Security.Policy;

    /// <summary>
    /// captures all command line building concerns
    /// Format: ApplicationPath flag1-value1 flag2-value2 ...
    /// </summary>
    [DebuggerDisplay("IsolationKey = {IsolationKey}, IsIsolated = {IsIsolated}")]
    public class CommandLineArguments {
        private class Flags {
            public const string Isolate = "isolate";
            public static IEnumerable<string> GetAll()
            {
                yield return Isolate;
            }

            public static bool IsKnown(string name)
            {
                return GetAll().Any(f => name == f);
            }
        }

        /// <summary>
        /// unique name of this branch instance
        /// </summary>
        public string IsolationKey { get; set; }

        /// <summary>
        /// identifies the instance as part of an isolated site
        /// </summary>
        public bool IsIsolated { get; set; }

        public static Dictionary<string, string> Defaults() {
            var d = new Dictionary<string, string>();
            d.Add(Flags.Isolate, string.Empty);
            return d;
        }

        public static CommandLineArguments FromArray(string[] args) {
            var defaults = Defaults();
            // Tokens are split on every dash and kept only if they have exactly one, so
            // "isolate-SiteA" gives key "isolate" and value "SiteA", while "isolate-Site-A" or a
            // bare "isolate" is dropped; flag names are lower-cased but values keep their case,
            // and two tokens with the same lower-cased flag make ToDictionary throw.
            var argsDictionary = args
                .Select(x => x.Split('-'))
                .Where(split => split.Length == 2)
                .ToDictionary(split => split[0].ToLower(), split => split[1]);
            // Unknown flags are ignored, so only the keys created by Defaults can be overwritten.
            foreach(var arg in argsDictionary.Where(kv => Flags.IsKnown(kv.Key))) {
                defaults[arg.Key] = arg.Value;
            }
            var o = new CommandLineArguments() { IsolationKey = defaults[Flags.Isolate], IsIsolated = true };
            // The initializer's true is replaced here, so with no isolate token the key stays
            // empty and the instance is not isolated.
            o.IsIsolated = !string.IsNullOrEmpty(o.IsolationKey);

            return o;
        }
    }
}
