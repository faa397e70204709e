/*
 * Holds one notification profile: its id, description, sender value, an SMTP server string, a flag
 * for sending to the capture user, and its list of NotifyTemplate entries, each a plain get/set
 * over a private field.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration
{
	[XmlType(Namespace = "http://schemas.solnero.com/direct/depositgateway/config")]
	public class NotifyProfile : ConfigurationObjectBase
	{
		private Guid _notifyProfileId = Guid.Empty;
		private String _description = string.Empty;
		private String _notifyFrom = String.Empty;
		private bool _sendToCaptureUser = false;
		private string _notifySMTPServer = String.Empty;
		/// <summary>
		/// Starts null, not empty, so a new profile has no template list until one is assigned.
		/// </summary>
		private List<NotifyTemplate> _templates;

		public NotifyProfile() { }

		internal NotifyProfile(ObjectState state)
			: base(state)
		{
		}

		public Guid NotifyProfileId
		{
			get { return _notifyProfileId; }
			set { _notifyProfileId = value; }
		}
		public String Description
		{
			get { return _description; }
			set { _description = value; }
		}
		public String NotifyFrom
		{
			get { return _notifyFrom; }
			set { _notifyFrom = value; }
		}
		public bool SendToCaptureUser
		{
			get { return _sendToCaptureUser; }
			set { _sendToCaptureUser = value; }
		}
		public string NotifySMTPServer
		{
			get { return _notifySMTPServer; }
			set { _notifySMTPServer = value; }
		}
		public List<NotifyTemplate> Templates
		{
			get { return _templates; }
			set { _templates = value; }
		}
	}
}
