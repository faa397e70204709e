using System.Collections.Generic;
using System.Linq;

namespace Syrinex.EvvaDex.Extensions
{
    /// <summary>
    /// Cleans text before it is written to a log, so input can't forge extra log lines.
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// Removes CR and LF, or puts a space in their place; optionally removes tabs and trims.
        /// </summary>
        public static string RemoveNewLineChars(this string value, bool replaceWithSpace, bool removeTabs = false, bool trim = false)
        {
            if (value == null)
                return null;
            string replacement = replaceWithSpace ? " " : string.Empty;
            value = value.Replace("\r\n", replacement).Replace("\r", replacement).Replace("\n", replacement);
            if (removeTabs)
                value = value.Replace("\t", replacement);
            return trim ? value.Trim() : value;
        }

        /// <summary>
        /// A copy of the dictionary whose string values are cleaned as RemoveNewLineChars does.
        /// </summary>
        public static Dictionary<string, object> RemoveNewLineChars(this IDictionary<string, object> values, bool replaceWithSpace, bool removeTabs = false)
        {
            if (values == null)
                return null;
            return values.ToDictionary(p => p.Key, p => p.Value is string ? (object)((string)p.Value).RemoveNewLineChars(replaceWithSpace, removeTabs) : p.Value);
        }

        public static string Sanitize(this string value, ParameterInputType inputType)
        {
            return ParameterValidator.Sanitize(value, inputType);
        }
    }
}
