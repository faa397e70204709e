/*
 * Holds one notification template with its subject and body text, display settings and tab order,
 * and an optional parent id with a list of sub-templates. SubTemplates starts null, and nothing
 * here keeps it consistent with ParentNotifyTemplateId.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration
{
	[XmlType(Namespace = "http://schemas.solnero.com/direct/depositgateway/config")]
	public class NotifyTemplate : ConfigurationObjectBase
	{
		public NotifyTemplate() { }

		internal NotifyTemplate(ObjectState state)
			: base(state)
		{
		}

		public Guid NotifyTemplateId { get; set; }
		public string TemplateName { get; set; }
		public string DisplayName { get; set; }
		public string Subject { get; set; }
		public string Template { get; set; }
		public bool ShowEnabled { get; set; }
		public bool IsEnabled { get; set; }
		public int TabDisplayOrder { get; set; }
		public Guid? ParentNotifyTemplateId { get; set; }
		public List<NotifyTemplate> SubTemplates { get; set; }
	}
}
