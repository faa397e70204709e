/*
 * Carries an institution name, a date range, a query key and string properties, plus a transaction
 * id and an expiry time fixed when the object is created. Setters turn null text and null
 * dictionaries into empty ones and an empty Guid into a new one.
 */
using System;
using System.Collections;
using Syrinex.EvvaDex;

namespace SolneRo {
	public class SSRSTicket : XmlExtendable {
		/// <summary>
		/// Expires 30 minutes after the object is created, measured in local time.
		/// </summary>
		private DateTime _expiration = DateTime.Now.Add(TimeSpan.FromHours(0.5));
		private DateTime _startDate = new DateTime(2000, 1, 1);
		private DateTime _endDate = new DateTime(2000, 1, 1);
		private string _institutionName = String.Empty;
		private string _query = String.Empty;
		private Guid _transactionId = Guid.NewGuid();
		private SerializableStringDictionary _properties = new SerializableStringDictionary();

		public SSRSTicket() {
		}

		public SSRSTicket(
			string institutionName,
			DateTime startDate,
			DateTime endDate,
			string query,
			IDictionary properties) {
			_institutionName = institutionName;
			_startDate = startDate;
			_endDate = endDate;
			_query = query;
			// Wraps the passed properties in a new SerializableStringDictionary; the string
			// arguments are stored as given.
			_properties = new SerializableStringDictionary(properties);
		}

		public bool Expired {
			// Strict comparison: a ticket created at 10:00 is still valid at exactly 10:30 and
			// expired just after.
			get { return _expiration < DateTime.Now; }
		}

		public DateTime Expiration {
			get { return _expiration; }
			set { _expiration = value; }
		}

		public DateTime StartDate {
			get { return _startDate; }
			set { _startDate = value;  }
		}

		public DateTime EndDate {
			get { return _endDate; }
			set { _endDate = value; }
		}

		public string InstitutionName {
			get { return _institutionName; }
			set {
				if (value == null) {
					_institutionName = String.Empty;
				}
				else {
					_institutionName = value;
				}
			}
		}

		public string QueryKey {
			get { return _query; }
			set {
				if (value == null) {
					_query = String.Empty;
				}
				else {
					_query = value;
				}
			}
		}

		public Guid TransactionId {
			get { return _transactionId; }
			set {
				// Guid.Empty is swapped for a fresh id, so TransactionId never holds Guid.Empty.
				if (value == Guid.Empty) {
					_transactionId = Guid.NewGuid();
				}
				else {
					_transactionId = value;
				}
			}
		}


		public SerializableStringDictionary Properties {
			get { return _properties; }
			set {
				if (value == null) {
					_properties = new SerializableStringDictionary();
				}
				else {
					_properties = value;
				}
			}
		}
	}
}
