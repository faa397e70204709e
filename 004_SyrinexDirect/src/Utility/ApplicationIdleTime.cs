using System;
using System.Windows.Forms;

namespace Syrinex.Direct.Utility
{
	/// <summary>
	/// Provides idle time plus constraints on when the clock will start and stop
	/// </summary>
	public class ApplicationIdleTime : ApplicationIdle
	{
		#region Fields
		/// <summary>
		/// Both values are times of day measured from midnight, for example 18:00 as new
		/// TimeSpan(18,0,0).
		/// </summary>
		private TimeSpan _startTime;
		private TimeSpan _endTime;
		private Timer _waitTimer;

		#endregion Fields

		#region Constructors

		/// <summary>
		/// Should be only called by derived class since nothing is being set here
		/// </summary>
		protected ApplicationIdleTime()
		{
		}

		/// <summary>
		/// Sets set class properties as stated by arguments
		/// </summary>
		/// <param name="pollingInterval">Time between polling intervals</param>
		/// <param name="idleTimeGoal">Idle time goal</param>
		/// <param name="startTime">Start time for ApplicationIdleTime</param>
		/// <param name="endTime">End time for ApplicationIdleTime</param>
		public ApplicationIdleTime(TimeSpan pollingInterval, TimeSpan idleTimeGoal, TimeSpan startTime, TimeSpan endTime)
			: base(pollingInterval, idleTimeGoal)
		{
			// Times of day for when idle time starts and ends
			_startTime = startTime;
			_endTime = endTime;

			// Create timer (used to control call of start method)
			_waitTimer = new System.Windows.Forms.Timer(_component);
			// The wait timer shares the base container, so it is disposed together with the
			// polling timer.
			_waitTimer.Tick += new System.EventHandler(_waitTimer_Tick);
		}

		#endregion Constructors

		#region Properties

		/// <summary>
		/// Gets or sets the clocks start time
		/// </summary>
		/// <example>new TimeSpan(18,0,0)<example>new TimeSpan(day,hour,min,sec)</example></example>
		public virtual TimeSpan StartTime
		{
			get { return _startTime; }
			set { _startTime = value; }
		} //end StartTime

		/// <summary>
		/// Gets or sets the clocks end time
		/// </summary>
		/// <example>new TimeSpan(4,30,0)<example>new TimeSpan(day,hour,min,sec)</example></example>
		public virtual TimeSpan EndTime
		{
			get { return _endTime; }
			set { _endTime = value; }
		} //end EndTime

		#endregion Properties

		#region Methods

		/// <summary>
		/// When polling interval occurs checks if start/end time
		/// restrictions have been met
		/// </summary>
		protected override void _timer_Tick(object sender, EventArgs e)
		{
			// The window is StartTime to EndTime; if StartTime is later than EndTime the window
			// runs overnight, from StartTime to EndTime on the next day.
			if (_startTime > _endTime && (DateTime.Now.TimeOfDay >= _startTime || DateTime.Now.TimeOfDay <= _endTime))
			{
				//Within overnight restrictions
				base._timer_Tick(sender, e);
			}
			else if (DateTime.Now.TimeOfDay < _startTime)
			{
				// If before StartTime
				base.Stop(); //Stop timer
				// base.Stop clears _isRunning, so it is set back here to report a pending restart
				// as running.
				_isRunning = true;
				_waitTimer.Interval = (int)Math.Ceiling((_startTime.Subtract(DateTime.Now.TimeOfDay)).TotalMilliseconds);
				_waitTimer.Start(); //Start wait timer
			}
			else if (DateTime.Now.TimeOfDay > _endTime)
			{
				//If After EndTime
				base.Stop(); //Stop timer
				//Start timer tomorrow at _startTime
				_isRunning = true;
				// After EndTime the wait runs until StartTime tomorrow: at 23:00 with a StartTime
				// of 06:00 the interval is 30:00 - 23:00, which is 7 hours.
				_waitTimer.Interval = (int)Math.Ceiling((_startTime.Add(new TimeSpan(1, 0, 0, 0)).Subtract(DateTime.Now.TimeOfDay)).TotalMilliseconds);
				_waitTimer.Start(); //Start wait timer
			}
			else
			{
				//Within restrictions
				base._timer_Tick(sender, e);
			}
		} // end _timer_Tick

		/// <summary>
		/// Implements functionality for approaching time beyond StartTime
		/// </summary>
		/// <remarks>Only called when idle timer is waiting for StartTime</remarks>
		protected virtual void _waitTimer_Tick(object sender, EventArgs e)
		{
			_waitTimer.Stop();
			// base.Start resets the idle clock, so time spent waiting is not counted as idle time.
			base.Start();
		} // end _waitTimer_Tick

		/// <summary>
		/// Required Inherited method overriden to associate w/ Start and End times
		/// </summary>
		public override void Start()
		{
			// Start IdleTime if it is within the time restrictions
			if (_startTime > _endTime && (DateTime.Now.TimeOfDay >= _startTime || DateTime.Now.TimeOfDay <= _endTime))
			{
				//Within overnight restrictions
				base.Start();
			}
			else if (DateTime.Now.TimeOfDay < _startTime)
			{
				// If before StartTime
				_waitTimer.Interval = (int)Math.Ceiling((_startTime.Subtract(DateTime.Now.TimeOfDay)).TotalMilliseconds);
				_waitTimer.Start(); //Start wait timer
				// _isRunning is true while only the wait timer runs, so Reset still works before
				// the window opens.
				_isRunning = true;
			}
			else if (DateTime.Now.TimeOfDay > _endTime)
			{
				//If After EndTime
				//Start timer tomorrow at _startTime
				_waitTimer.Interval = (int)Math.Ceiling((_startTime.Add(new TimeSpan(1, 0, 0, 0)).Subtract(DateTime.Now.TimeOfDay)).TotalMilliseconds);
				_waitTimer.Start(); //Start wait timer
				_isRunning = true;
			}
			else
			{
				//Within restrictions
				base.Start();
			}
		} // end Start

		/// <summary>
		/// Required Inherited method overriden to associate w/ Start and End times
		/// </summary>
		public override void Stop()
		{
			// Both timers must be stopped, or a pending wait would restart monitoring after Stop.
			_waitTimer.Stop();
			base.Stop();
		} // end Stop

		#endregion Methods
	} // end ApplicationIdleTime
} // end Syrinex.Direct.Utility namespace
