/*
 * Carries a password change state and a reason text as an XML-serializable data object with
 * virtual properties.
 */
using System;
using System.Xml.Serialization;

namespace Syrinex.Direct
{
    [Serializable]
    [XmlType(Namespace = DirectNamespace.Direct)]
    public class PasswordChangeInfo
    {
        /// <summary>
        /// Left at the enum's default value until set.
        /// </summary>
        private PasswordChangeState _state;

        /// <summary>
        /// Starts empty rather than null, so readers of a new instance get an empty string.
        /// </summary>
        private string _reason = string.Empty;

        public PasswordChangeInfo()
        {
        }

        /// <summary>
        /// Gets or sets password change status.
        /// </summary>
        public virtual PasswordChangeState PasswordChangeState
        {
            get 
            {
                return _state;
            }
            set 
            {
                _state = value;
            }
        }

        /// <summary>
        /// Gets or sets the password change reason.
        /// </summary>
        public virtual string Reason
        {
            get 
            {
                return _reason;
            }
            set 
            {
                _reason = value;
            }
        }
    }
}
