using System;
using System.Collections.Generic;

namespace Syrinex.Install
{
    /// <summary>
    /// Simple class that extends a list of InputSources.
    /// </summary>
    public class InputSourceList : List<InputSource>
    {
        /// <summary>
        /// Resolves values encoded by {} against other input sources in the list.
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public string ResolveAgainstInputSource(string s)
        {
            // Each {name} is replaced by the value of the source with that name, ignoring case.
            // Unknown names are left in the string unchanged.
            string[] encodings = UpgradeLogicController.GetEncodings(s);
            foreach (var encoding in encodings)
            {
                string value;
                string encodingName = encoding.Trim(new char[] { '{', '}' });
                if (GetInputSourceValue(encodingName, out value))
                {
                    s = s.Replace(encoding, value);
                }
            }
            return s;
        }
        /// <summary>
        /// Returns false only when no source has the name. Errors while reading a found source's
        /// value propagate as exceptions.
        /// </summary>
        public bool GetInputSourceValue(string inputSourceName, out string value)
        {
            value = string.Empty;
            InputSource inputSource = FindInputSource(inputSourceName);
            bool result = (inputSource != null);
            if (result)
            {
                value = inputSource.GetValue();
            }

            return result;
        }

        /// <summary>
        /// Finds an InputSource in the list based on its name (case insensitive match).
        /// </summary>
        /// <param name="inputSourceName"></param>
        /// <returns></returns>
        public InputSource FindInputSource(string inputSourceName)
        {
            // When names repeat, the first source in list order wins.
            return this.Find(delegate(InputSource i) { return i.Name.Equals(inputSourceName, StringComparison.CurrentCultureIgnoreCase); });
        }

    }
}
