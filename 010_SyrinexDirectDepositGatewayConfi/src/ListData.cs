/*
 * Carries lists of payment methods, maintenance agreements, merchant and branch system fields, and
 * country information as one serializable object in the config XML namespace.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration
{
	[Serializable]
	[XmlType( Namespace = "http://schemas.imaging.example/direct/depositgateway/config")]
	public class ListData
	{
	 
		#region members

		/// <summary>
		/// The constructor creates none of these lists, so each property is null until assigned and
		/// callers must check before iterating.
		/// </summary>
		private List<string> _paymentMethods;

		private List<string> _maintenanceAgreements;

		private List<string> _merchantSystemFields;

		private List<string> _branchSystemFields;

		private List<CountryInfo> _countries;

		#endregion
		#region ctor
		public ListData( )
		{ }

		#endregion

		#region properties

		public List<string> PaymentMethods
		{
			get { return _paymentMethods; }
			set { _paymentMethods = value; }
		}

		public List<string> MaintenanceAgreements
		{
			get { return _maintenanceAgreements; }
			set { _maintenanceAgreements = value; }
		}

		public List<string> MerchantSystemFields
		{
			get { return _merchantSystemFields; }
			set { _merchantSystemFields = value; }
		}

		public List<string> BranchSystemFields
		{
			get { return _branchSystemFields; }
			set { _branchSystemFields = value; }
		}

		public List<CountryInfo> Countries
		{
			get { return _countries; }
			set { _countries = value; }
		}
	
		#endregion
	 
	}
}
