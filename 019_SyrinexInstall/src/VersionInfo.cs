/*
 * Represents a four-part version number (major, minor, revision, build) that XmlSerializer reads
 * from attributes and that can be parsed from text and compared through System.Version. Parse
 * fills the parts left to right from dot- or comma-separated text. The ToString forms and the
 * arrays render the parts in that same order. CompareTo accepts either another VersionInfo or a
 * version string, which it parses with Parse.
 */
using System;
using System.Xml.Serialization;

namespace Syrinex.Install
{
    public class VersionInfo : IComparable
    {
        int          _major;
        int          _minor;
        int          _revision;
        int          _build;

        public VersionInfo()
        {

        }

        [XmlAttribute(AttributeName="Major")]
        public int Major
        {
          get => _major;
            set => _major = value;
        }

        [XmlAttribute(AttributeName="Minor")]
        public int Minor
        {
          get => _minor;
            set => _minor = value;
        }

        [XmlAttribute(AttributeName="Revision")]
        public int Revision
        {
          get => _revision;
            set => _revision = value;
        }

        [XmlAttribute(AttributeName="Build")]
        public int Build
        {
          get => _build;
            set => _build = value;
        }

        /// <summary>
        /// Commas become dots first, so "1,2,5" parses like "1.2.5" and gives 1.2.5.0. Missing
        /// trailing parts stay 0, and parts after the fourth are ignored. A null or empty string,
        /// an empty part or any non-integer part lands in the catch and is rethrown as
        /// ArgumentException, with the original exception as the inner one.
        /// </summary>
        public static VersionInfo Parse(string version)
        {
            try
            {
                version = version.Replace(',', '.');
                string[] versionArr = version.Split('.');
                VersionInfo v = new VersionInfo();

                int i = -1;

                i++;
                if (i < versionArr.Length)
                {
                    v.Major = int.Parse(versionArr[i]);
                }

                i++;
                if (i < versionArr.Length)
                {
                    v.Minor = int.Parse(versionArr[i]);
                }

                i++;
                if (i < versionArr.Length)
                {
                    v.Revision = int.Parse(versionArr[i]);
                }

                i++;
                if (i < versionArr.Length)
                {
                    v.Build = int.Parse(versionArr[i]);
                }

                return v;
            }
            catch (Exception ex)
            {
                throw new ArgumentException(string.Format("The version string '{0}' is not a supported format.  The format must be X.X.X.X where X is an integer value.", version), "version", ex);
            }
        }

        [Obsolete]
        public int ToInteger()
        {
            return (_major * 1000) + (_minor * 100) + (_revision * 10) + (_build);
        }

        public string[] ToStringArray()
        {
            return new[] {  _major.ToString(), 
                            _minor.ToString(),
                            _revision.ToString(),
                            _build.ToString() };
        }

        /// <summary>
        /// Convert.ToChar maps each number to the character with that code, not to a digit, so 1
        /// becomes U+0001. A negative part, or one above 65535, throws OverflowException.
        /// </summary>
        public char[] ToCharArray()
        {
            return new[] { Convert.ToChar(_major),
                           Convert.ToChar(_minor),
                           Convert.ToChar(_revision),
                           Convert.ToChar(_build) };
        }

        public override string ToString()
        {
            return string.Format("{0}.{1}.{2}.{3}", _major, _minor, _revision, _build);
        }

        public string ToString(string format)
        {
            return string.Format(format, _major, _minor, _revision, _build);
        }

        #region IComparable Members

        public int CompareTo(object obj)
        {
            if (obj == null)
            {
                throw new ArgumentNullException("Parameter 'obj' cannot be null.");
            }

            VersionInfo v = null;

            if (obj is string)
            {
                v = VersionInfo.Parse(obj as string);
            }
            else
            {
                v = obj as VersionInfo;
            }

            if (v == null)
            {
                throw new ArgumentException("Object type must be a version string or VersionInfo object", "obj");
            }

            // System.Version takes (major, minor, build, revision), so Revision is passed third
            // and compared before Build. Negative parts throw ArgumentOutOfRangeException.
            Version ThisVer = new Version(Major, Minor, Revision, Build);
            Version ThatVer = new Version(v.Major, v.Minor, v.Revision, v.Build);

            return ThisVer.CompareTo(ThatVer);
        }

        #endregion
    }
}
