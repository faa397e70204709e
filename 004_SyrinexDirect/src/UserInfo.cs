using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Syrinex.Direct
{
	[Serializable]
	[DebuggerDisplay("Status = {Status}, Reason = {Reason}, PasswordState = {PasswordState}, Privileges = {Privileges.Count}, DaysTillPasswordExpires = {DaysTillPasswordExpires}")]
	[XmlType(Namespace = DirectNamespace.Direct)]
	public class UserInfo
	{
		/// <summary>
		/// A new instance reports Invalid until the status is set.
		/// </summary>
		private UserStatus _status = UserStatus.Invalid;

		private string _reason = string.Empty;

        /// <summary>
        /// Both start at the type's default value; DaysTillPasswordExpires is zero until assigned.
        /// </summary>
        private PasswordState _passwordState;

        private int _daysTillPasswordExpires;

		/// <summary>
		/// Gets login status.
		/// </summary>
		public virtual UserStatus Status 
		{
			get 
			{
				return _status;
			}
			set 
			{
				_status = value;
			}
		}

		/// <summary>
		/// Gets login status reason.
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

        /// <summary>
        /// Gets or sets password age status.
        /// </summary>
        public virtual PasswordState PasswordState 
		{
			get 
			{
				return _passwordState;
			}
			set 
			{
				_passwordState = value;
			}
		}

        /// <summary>
        /// Gets or sets the days remaining before password expires
        /// </summary>
        public virtual int DaysTillPasswordExpires
        {
            get
            {
                return _daysTillPasswordExpires;
            }
            set
            {
                _daysTillPasswordExpires = value;
            }
        }
        /// <summary>
        /// Gets or sets user privileges. Each privilege represents right
        /// to perform specific action (such as Scan, Export and Approve) if it exists.
        /// </summary>
        public virtual List<string>Privileges 
		{
			get 
			{
				return _privileges;
			}
			set 
			{
				_privileges = value;
			}
		}

        /// <summary>
        /// Starts as an empty list so callers can add without a null check.
        /// </summary>
        private List<string> _privileges = new List<string>();
	}
}
