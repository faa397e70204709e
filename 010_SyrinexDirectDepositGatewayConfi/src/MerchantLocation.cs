/*
 * Serializable record of one merchant location: its id, description, owning merchant id, primary
 * contact and address, billing account and organization, a tracking value and a creation date,
 * each a plain get/set over a private field.
 */
using System;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration
{
	[Serializable]
	[DebuggerDisplay("MerchantLocationId={MerchantLocationId} Description={Description} MerchantId={MerchantId} PrimaryContact={PrimaryContact} PrimaryAddress={PrimaryAddress} BillingAccount={BillingAccount} BillingOrganization={BillingOrganization}")]
	[XmlType(Namespace = "http://schemas.solnero.com/direct/depositgateway/config")]
	public class MerchantLocation : ConfigurationObjectBase
	{
		/// <summary>
		/// Strings start empty and CreatedDate starts at DateTime.MinValue, while contact and
		/// address start null.
		/// </summary>
		private Guid _merchantLocationId = Guid.Empty;
		private string _description = String.Empty;
		private Guid _merchantId = Guid.Empty;
		private CustomerContact _primaryContact;
		private CustomerAddress _primaryAddress;
		private string _billingAccount = String.Empty;
		private string _billingOrganization = String.Empty;
		private string _trackingFieldValue = String.Empty;
		private DateTime _createdDate = DateTime.MinValue;

		public MerchantLocation()
		{
		}

		/// <summary>
		/// Forwards the state object to the base class; reachable only inside the assembly.
		/// </summary>
		internal MerchantLocation(ObjectState state)
			: base(state)
		{
		}

		/// <summary>
		/// Sets five fields, so billing account, billing organization, tracking value and creation
		/// date keep their defaults. description is stored as given, so passing null replaces the
		/// empty default.
		/// </summary>
		public MerchantLocation(Guid merchantLocationId, String description, Guid merchantId, CustomerContact primaryContact, CustomerAddress primaryAddress)
		{
			_merchantLocationId = merchantLocationId;
			_description = description;
			_merchantId = merchantId;
			_primaryContact = primaryContact;
			_primaryAddress = primaryAddress;
		}
		public Guid MerchantLocationId
		{
			get { return _merchantLocationId; }
			set { _merchantLocationId = value; }
		}
		public String Description
		{
			get { return _description; }
			set { _description = value; }
		}
		public Guid MerchantId
		{
			get { return _merchantId; }
			set { _merchantId = value; }
		}
		public CustomerContact PrimaryContact
		{
			get { return _primaryContact; }
			set { _primaryContact = value; }
		}
		public CustomerAddress PrimaryAddress
		{
			get { return _primaryAddress; }
			set { _primaryAddress = value; }
		}
		public string BillingAccount
		{
			get { return _billingAccount; }
			set { _billingAccount = value; }
		}
		public string BillingOrganization
		{
			get { return _billingOrganization; }
			set { _billingOrganization = value; }
		}
		public string TrackingFieldValue
		{
			get { return _trackingFieldValue; }
			set { _trackingFieldValue = value; }
		}
		/// <summary>
		/// Stays DateTime.MinValue until assigned; no time zone or Kind conversion happens here.
		/// </summary>
		public DateTime CreatedDate
		{
			get { return _createdDate; }
			set { _createdDate = value; }
		}
	}
}
