/*
 * Holds one named validation input, given as a literal value, through a ValidationInputSource, or
 * both, and resolves it to text. GetValue starts from the stored literal. When that is empty, the
 * input source's value is used; otherwise placeholders naming that source are replaced by its
 * value. For a parameter named Path it then fills in install location and drive and resolves the
 * file path. Setting InstallLocation also passes it on to the input source, and every read marks
 * the parameter as accessed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Syrinex.Install
{
    public class ValidationParameter : ICloneable
    {
        public ValidationParameter()
        {
            InputSource = new ValidationInputSource();
        }

        public ValidationParameter(String name, String value)
            : this()
        {
            Name = name;
            Value = value;
        }

        [XmlElement("InputName")]
        public string Name { get; set; }

        [XmlIgnore]
        public string InstallLocation
        {
            get
            {
                return _installLocation;
            }
            set
            {
                // This field keeps the location as given, while the input source stores it after
                // ResolveFilePath.
                _installLocation = value;
                if (InputSource != null)
                {
                    InputSource.InstallLocation = _installLocation;
                }
            }
        }

        [XmlIgnore]
        public string InstallDrive
        {
            get { return Path.GetPathRoot(InstallLocation); }
        }

        public ValidationInputSource InputSource { get; set; }

        [XmlElement("InputValue")]
        public string Value
        {
            get
            {
                // Any failure in GetValue yields the marker text instead of an exception, so
                // readers of Value, including XML serialization of InputValue, do not throw.
                try
                {
                    return GetValue();
                }
                catch 
                { 
                    return "[Error reading value]"; 
                }
            }
            set { _value = value; }
        }

        public bool Accessed { get { return _accessed; } }
        public void Access()
        {
            _accessed = true;
        }

        private bool _accessed = false;
        private string _value = String.Empty;
        private string _installLocation = String.Empty;

        public String GetValue()
        {
            var returnValue = _value;

            try
            {
                // The flag is set before retrieval, so Accessed is true even when reading the
                // source then throws.
                Access();
                if (InputSource != null)
                {
                    if (String.IsNullOrEmpty(returnValue))
                    {
                        returnValue = InputSource.GetValue();
                    }
                    else
                    {
                        foreach (var encodedValue in UpgradeLogicController.GetEncodings(returnValue))
                        {
                            // Example: if GetEncodings yields "{Port}" and the source is named
                            // "port", the braces are trimmed, the names match ignoring case, and
                            // "{Port}/x" becomes the source value followed by "/x".
                            if (InputSource.Name.Equals(encodedValue.Trim(new char[] { '{', '}' }), StringComparison.CurrentCultureIgnoreCase))
                            {
                                returnValue = returnValue.Replace(encodedValue, InputSource.GetValue());
                            }
                        }                         
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("ValidationParameter: Error retrieving InputSource.\nError: {0}", ex.Message), ex);
            }

            // Placeholder substitution and path resolution apply only to the parameter whose name
            // matches the Path member name, ignoring case; a placeholder whose value is empty
            // stays in the text before ResolveFilePath runs.
            if (Name.Equals(ValidationComponent.ValidationParameterNames.Path.ToString(), StringComparison.CurrentCultureIgnoreCase))
            {
                try
                {
                    if (returnValue.Contains("{InstallLocation}")
                        && !String.IsNullOrEmpty(InstallLocation))
                    {
                        returnValue = returnValue.Replace("{InstallLocation}", InstallLocation);
                    }

                    if (returnValue.Contains("{InstallDrive}")
                        && !String.IsNullOrEmpty(InstallDrive))
                    {
                        returnValue = returnValue.Replace("{InstallDrive}", InstallDrive);
                    }

                    returnValue = UpgradeLogicController.ResolveFilePath(returnValue);
                }
                catch (Exception ex)
                {
                    throw new Exception(string.Format("ValidationParameter: Error resolving Path: {0}\nError: {1}", returnValue, ex.Message), ex);
                }
            }
            return returnValue;
        }

        public static ValidationParameter GetValidationParameter(string validationParameterName, List<ValidationParameter> validationParameters)
        {
            // Returns the first parameter whose name matches ignoring case, or null when none
            // does.
            return validationParameters.Find(p => p.Name.Equals(validationParameterName, StringComparison.CurrentCultureIgnoreCase));
        }

        #region Equality Members
        public override bool Equals(Object obj)
        {
            return Equals(obj as ValidationParameter);
        }

        public bool Equals(ValidationParameter vp)
        {
            // Reference equality returns true at once; otherwise Name is compared
            // case-sensitively, then the raw stored literal rather than the resolved Value, then
            // InputSource.
            if (base.Equals(vp))
            {
                return true;
            }

            if (vp == null)
            {
                return false;
            }

            if (!this.Name.Equals(vp.Name))
            {
                return false;
            }

            if (!_value.Equals(vp._value))
            {
                return false;
            }

            if (!InputSource.Equals(vp.InputSource))
            {
                return false;
            }

            return true;
        }

        #endregion
        #region Copy/Clone Members

        public ValidationParameter Copy()
        {
            return (ValidationParameter)Clone();
        }

        public object Clone()
        {
            // The clone gets the stored literal, name and install location, but refers to the same
            // InputSource object, so assigning InstallLocation on the clone also sets it on the
            // source the original uses.
            var returnValue = new ValidationParameter();

            if (!String.IsNullOrEmpty(_value))
            {
                returnValue.Value = _value;
            }

            returnValue.InputSource = this.InputSource;
            returnValue.InstallLocation = InstallLocation;
            returnValue.Name = Name;

            return returnValue;
        }

        #endregion
    }
}
