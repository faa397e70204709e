/*
 * Adds bool, int and string lookups with a default to any NameValueCollection, such as app
 * settings, by handing the collection, key and default unchanged to FrameworkHelpers.
 */
using System.Collections.Specialized;

namespace Syrinex.Direct.Utility
{
    /// <summary>
    /// Settings lookups with a default, e.g. ConfigurationManager.AppSettings.TryParse("LocalCar", false).
    /// </summary>
    public static class NameValueCollectionExtensions
    {
        /// <summary>
        /// The overload is picked by the type of the default: passing false reads a bool, passing 0
        /// reads an int.
        /// </summary>
        public static bool TryParse(this NameValueCollection col, string name, bool defaultValue)
        {
            return FrameworkHelpers.TryParse(col, name, defaultValue);
        }

        public static int TryParse(this NameValueCollection col, string name, int defaultValue)
        {
            return FrameworkHelpers.TryParse(col, name, defaultValue);
        }

        public static string GetString(this NameValueCollection col, string name, string defaultValue)
        {
            return FrameworkHelpers.GetString(col, name, defaultValue);
        }
    }
}
