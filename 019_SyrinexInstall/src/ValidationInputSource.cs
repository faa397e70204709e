/*
 * Wraps an input source with an install location so that file-path arguments can carry
 * placeholders. The constructor copies the given source's fields. When an argument value is
 * requested, each sub-source is first replaced by a ValidationInputSource with the same install
 * location. A FilePath value then has {InstallLocation} and {InstallDrive} filled in and is
 * recorded as the FilePath argument's resolved value.
 */
using System;
using System.IO;

namespace Syrinex.Install
{
    public class ValidationInputSource : InputSource
    {
        private bool _updatedSubInputSources = false;

        private string _installLocation = String.Empty;

        public ValidationInputSource()
        { }

        public ValidationInputSource(InputSource inputSource)
            : this(inputSource, String.Empty)
        { }

        public ValidationInputSource(InputSource inputSource, string installLocation)
        {
            // Fields are taken from a copy of the source; if Copy returns null they keep their
            // defaults and only the install location is set.
            var copy = inputSource.Copy();

            if (copy != null)
            {
                Arguments = copy.Arguments;
                Name = copy.Name;
                SubInputSources = copy.SubInputSources;
                Type = copy.Type;
            }
            InstallLocation = installLocation;
        }
        [System.Xml.Serialization.XmlIgnore]
        public string InstallLocation
        {
            get { return _installLocation; }
            // The stored location is always the output of ResolveFilePath, never the raw text
            // assigned.
            set { _installLocation = UpgradeLogicController.ResolveFilePath(value); }
        }

        [System.Xml.Serialization.XmlIgnore]
        public string InstallDrive
        {
            get { return Path.GetPathRoot(InstallLocation); }
        }

        protected override string GetArgumentValue(ArgumentType argType)
        {
            InitSubInputSources();

            var value = base.GetArgumentValue(argType);

            if (argType == ArgumentType.FilePath)
            {
                value = GetFilePath(value);
            }

            return value;
        }

        private string GetFilePath(string path)
        {
            // Each placeholder is replaced only when its value is non-empty; e.g. with location
            // "D:\App" the drive is "D:\", so "{InstallDrive}data" becomes "D:\data".
            if (path.Contains("{InstallLocation}")
                && !String.IsNullOrEmpty(InstallLocation))
            {
                path = path.Replace("{InstallLocation}", InstallLocation);
            }

            if (path.Contains("{InstallDrive}")
                && !String.IsNullOrEmpty(InstallDrive))
            {
                path = path.Replace("{InstallDrive}", InstallDrive);
            }

            // The substituted path is stored as ResolvedValue on the FilePath argument, when such
            // an argument exists.
            var inputSourceArgument = GetArgument(ArgumentType.FilePath);

            if (inputSourceArgument != null)
            {
                inputSourceArgument.ResolvedValue = path;
            }

            return path;
        }

        private void InitSubInputSources()
        {
            if (!_updatedSubInputSources)
            {
                // Each sub-source is replaced by a wrapper carrying this install location, so its
                // FilePath values get the same substitution.
                for (int i = 0; i < SubInputSources.Count; i++)
                {
                    SubInputSources[i] = new ValidationInputSource(SubInputSources[i], InstallLocation);
                }
            }
        }
    }
}
