/*
 * Marks one calendar date as included or excluded, in XML-serializable form.
 */
using System;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Core
{
	[XmlType(Namespace="http://schemas.vendor.example/direct/depositgateway/core")]
	public class ExportCalendarDate
	{
		#region Properties

		public DateTime CalendarDate { get; set; }

		public Boolean Included { get; set; }

		#endregion

		#region Constructors

		public ExportCalendarDate()
		{
			// Parsed with the current culture; day and month are both 1, so month-first and
			// day-first cultures give the same date.
			CalendarDate = DateTime.Parse("1/1/2000");
		}

		public ExportCalendarDate(DateTime calendarDate, Boolean included)
		{
			CalendarDate = calendarDate;
			Included = included;
		}

		#endregion

		#region Public Methods

		public override string ToString()
		{
			return CalendarDate.ToShortDateString();
		}

		#endregion
	}
}
