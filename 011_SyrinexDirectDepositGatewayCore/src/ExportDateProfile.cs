/*
 * Describes when exports run: a processing date, weekdays held as DaysOfWeek bit flags in one
 * field, and calendar dates marked included or excluded. Its methods set, clear, test and list
 * those flags, and filter or format the calendar list.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Core
{
	[XmlType(Namespace = "http://schemas.vendor.example/direct/depositgateway/core")]
	public class ExportDateProfile : DepositGatewayObjectBase
	{
		#region Members

		private Guid _profileId = Guid.Empty;
		private String _description = String.Empty;
		/// <summary>
		/// Evaluated when the object is constructed, so the default is that day's local date with
		/// time of day zero.
		/// </summary>
		private DateTime _processingDate = DateTime.Today;
		private DaysOfWeek _processDays = DaysOfWeek.WeekDays;
		private List<ExportCalendarDate> _calendarDates = new List<ExportCalendarDate>();

		#endregion

		#region Properties

		public Guid ProfileId
		{
			get
			{
				return _profileId;
			}
			set
			{
				_profileId = value;
			}
		}

		public String Description
		{
			get
			{
				return _description;
			}
			set
			{
				_description = value;
			}
		}

		public DateTime ProcessingDate
		{
			get
			{
				return _processingDate;
			}
			set
			{
				_processingDate = value;
			}
		}

		public DaysOfWeek ProcessDays
		{
			get
			{
				return _processDays;
			}
			set
			{
				_processDays = value;
			}
		}

		public List<ExportCalendarDate> CalendarDates
		{
			get
			{
				return _calendarDates;
			}
			set
			{
				_calendarDates = value;
			}
		}

		#endregion

		#region Constructors

		public ExportDateProfile()
			: base()
		{
		}

		public ExportDateProfile(Guid profileId, String name, DateTime processingDate)
		{
			_profileId = profileId;
			_name = name;
			_processingDate = processingDate;
		}

		#endregion

		#region Public Methods

		public void SetProcessDay(DaysOfWeek day)
		{
			// OR adds the given bits and leaves the others unchanged; setting the same day twice
			// has no further effect.
			_processDays = _processDays | day;
		}

		public void ClearProcessDay(DaysOfWeek day)
		{
			// ANDs with the complement so only the given bits are cleared; clearing a day that is
			// not set changes nothing.
			_processDays = _processDays & ~day;
		}

		public Boolean IsProcessDaySet(DaysOfWeek day)
		{
			// True only when every bit of day is set, so a combined value requires all of its days
			// to be selected, not just one.
			return ((_processDays & day) == day);
		}

		/// <summary>
		/// Splits the flags into single days in Monday-to-Sunday order, whatever order they were
		/// set in; an empty list means no day bit is set.
		/// </summary>
		public List<DaysOfWeek> GetSelectedDaysOfWeek()
		{
			var daysOfWeek = new List<DaysOfWeek>();

			if (_processDays.HasFlag(DaysOfWeek.Monday))
			{
				daysOfWeek.Add(DaysOfWeek.Monday);
			}

			if (_processDays.HasFlag(DaysOfWeek.Tuesday))
			{
				daysOfWeek.Add(DaysOfWeek.Tuesday);
			}

			if (_processDays.HasFlag(DaysOfWeek.Wednesday))
			{
				daysOfWeek.Add(DaysOfWeek.Wednesday);
			}

			if (_processDays.HasFlag(DaysOfWeek.Thursday))
			{
				daysOfWeek.Add(DaysOfWeek.Thursday);
			}

			if (_processDays.HasFlag(DaysOfWeek.Friday))
			{
				daysOfWeek.Add(DaysOfWeek.Friday);
			}

			if (_processDays.HasFlag(DaysOfWeek.Saturday))
			{
				daysOfWeek.Add(DaysOfWeek.Saturday);
			}

			if (_processDays.HasFlag(DaysOfWeek.Sunday))
			{
				daysOfWeek.Add(DaysOfWeek.Sunday);
			}

			return daysOfWeek;
		}

		public override string ToString()
		{
			return _name;
		}

		public String ToLongString()
		{
			var formatString = "ExportDateProfile Name={0}; ProfileId={1}; ProcessingDate={2}; ProcessDays={3}; CalendarDates={4}";
			return String.Format(formatString, Name, ProfileId, ProcessingDate.ToShortDateString(), ProcessDays, GetCalendarDatesString());
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Joins entries as date|Included or date|Excluded with commas, adding a comma only once
		/// text exists; an empty list yields an empty string.
		/// </summary>
		private String GetCalendarDatesString()
		{
			var calendarDatesString = new StringBuilder();
			foreach (var calendarDate in CalendarDates)
			{
				if (calendarDatesString.Length > 0)
				{
					calendarDatesString.Append(",");
				}

				calendarDatesString.Append(String.Format("{0}|{1}", calendarDate.CalendarDate.ToShortDateString(), (calendarDate.Included ? "Included" : "Excluded")));
			} 

			return calendarDatesString.ToString();
		}

		#endregion

		/// <summary>
		/// Maps System.DayOfWeek to the matching DaysOfWeek flag; a value outside the seven named
		/// days falls through to DaysOfWeek.None.
		/// </summary>
		public DaysOfWeek Translate(System.DayOfWeek day)
		{
			switch (day)
			{
				case DayOfWeek.Monday:
					return DaysOfWeek.Monday;

				case DayOfWeek.Tuesday:
					return DaysOfWeek.Tuesday;

				case DayOfWeek.Wednesday:
					return DaysOfWeek.Wednesday;

				case DayOfWeek.Thursday:
					return DaysOfWeek.Thursday;

				case DayOfWeek.Friday:
					return DaysOfWeek.Friday;

				case DayOfWeek.Saturday:
					return DaysOfWeek.Saturday;

				case DayOfWeek.Sunday:
					return DaysOfWeek.Sunday;
			}

			return DaysOfWeek.None;
		}

		/// <summary>
		/// Returns a new list of the same ExportCalendarDate objects whose Included equals the
		/// argument, so editing an item changes the profile but adding to the returned list does
		/// not.
		/// </summary>
		public List<ExportCalendarDate> GetCalendarDatesList(bool included)
		{
			var dates = new List<ExportCalendarDate>();

			foreach (var calDate in CalendarDates)
			{
				if (calDate.Included == included)
				{
					dates.Add(calDate);
				}
			}

			return dates;
		}
	}
}
