using System;
using System.ComponentModel;
using System.Windows.Forms;


namespace Syrinex.Direct.Utility
{
	/// <summary>
	/// Provides detection for Idle Time in an application
	/// </summary>
	public class ApplicationIdle : Component, IMessageFilter
	{
		#region Fields

		protected DateTime _lastInputTime;
		protected TimeSpan _idleTimeGoal;
		protected bool _isRunning;

		// Timer to control polling interval
		protected System.Windows.Forms.Timer _timer;
		protected System.ComponentModel.IContainer _component;

		// Windows messages
		private const int WM_KEYDOWN = 0x100;
		private const int WM_KEYUP = 0x101;
		private const int WM_SYSKEYDOWN = 0x104;
		private const int WM_SYSKEYUP = 0x105;
		private const int WM_MOUSEMOVE = 0x200;
		private const int WM_LBUTTONDOWN = 0x201;
		private const int WM_LBUTTONUP = 0x202;
		private const int WM_LBUTTONDBLCLK = 0x203;
		private const int WM_RBUTTONDOWN = 0x204;
		private const int WM_RBUTTONUP = 0x205;
		private const int WM_RBUTTONDBLCLK = 0x206;
		private const int WM_MBUTTONDOWN = 0x207;
		private const int WM_MBUTTONUP = 0x208;
		private const int WM_MBUTTONDBLCLK = 0x209;
		private const int WM_MOUSEWHEEL = 0x020A;
		private const int WM_XBUTTONDOWN = 0x020B;
		private const int WM_XBUTTONUP = 0x020C;
		private const int WM_XBUTTONDBLCLK = 0x020D;

		#endregion Fields

		#region Constructors

		/// <summary>
		/// Only called by derived class
		/// </summary>
		protected ApplicationIdle()
		{
		}

		/// <summary>
		/// Creates an instance of ApplicationIdle
		/// </summary>
		/// <param name="pollingInterval">Time between polling intervals</param>
		/// <param name="idleTimeGoal">Idle time goal</param>
		public ApplicationIdle(TimeSpan pollingInterval, TimeSpan idleTimeGoal)
		{
			_lastInputTime = System.DateTime.Now;
			_idleTimeGoal = idleTimeGoal;
			_isRunning = false;
			
			// Create timer (used to control polling interval)
			_component = new System.ComponentModel.Container();
			_timer = new System.Windows.Forms.Timer(_component);
			// Math.Ceiling rounds a fractional interval up, so 1.5 ms becomes 2 ms rather than
			// being cut to 1; Timer.Interval must be above zero, so a zero polling interval throws
			// here.
			_timer.Interval = (int)Math.Ceiling(pollingInterval.TotalMilliseconds);
			_timer.Enabled = false;
			_timer.Tick += new System.EventHandler(_timer_Tick);
		}

		#endregion Constructors

		#region Properties

		/// <summary>
		/// Gets whether or not Idle Time detection is running
		/// </summary>
		public virtual bool IsRunning
		{
			get { return _isRunning; }
		}

		/// <summary>
		/// Gets the current idle time so far
		/// </summary>
		public virtual TimeSpan CurrentIdleTime
		{
			get
			{
				try
				{
					// Idle time is measured from the last recorded key or mouse message, or from
					// Start or Reset if no input has arrived since.
					TimeSpan t = DateTime.Now.Subtract(_lastInputTime);
					return t;
				}
				catch (Exception) {
					return new TimeSpan(0, 0, 0);
				}
				/* Return 0 if Idle Time can't be calculated.
				 Most likely cause: Attempted to Listen BEFORE any Inputs have been recorded,
					thus _lastInputTime == Time0 == Null/NoVal*/
			}
		} //end CurrentIdleTime

		/// <summary>
		/// Gets or sets the idle time goal
		/// </summary>
		public virtual TimeSpan IdleTimeGoal
		{
			get { return _idleTimeGoal; }
			set { _idleTimeGoal = value; }
		}

		/// <summary>
		/// Gets or sets the polling interval
		/// </summary>
		public virtual TimeSpan PollingInterval
		{
			get { return new TimeSpan(0, 0, 0, 0, _timer.Interval); }
			set { _timer.Interval = (int)Math.Ceiling(value.TotalMilliseconds); }
		}

		#endregion Properties

		#region Events

		/// <summary>
		/// Raised when the idle time goal has been reached
		/// </summary>
		public event EventHandler IdleTimeReached;

		#endregion Events

		#region Methods

		protected virtual void _timer_Tick(object sender, EventArgs e)
		{
			// The event is raised on every tick while the goal stays met, not once, until input or
			// Reset moves _lastInputTime forward.
			if (CurrentIdleTime >= _idleTimeGoal)
			{
				if (IdleTimeReached != null)
					IdleTimeReached(this, EventArgs.Empty);
			}
		} // end _timer_Tick

		/// <summary>
		/// Method IMessageFilter implementation
		/// </summary>
		/// <param name="m">Message</param>
		protected virtual void ImplementPreFilterMessage(ref Message m)
		{
			// Monitor all Key and Mouse input
			TrackKeyAndMouseInput(ref m);
		} // end ImplementPreFilterMessage

		/// <summary>
		/// Records last Keypress or Mouse input
		/// </summary>
		/// <param name="m">Message</param>
		protected virtual void TrackKeyAndMouseInput(ref Message m)
		{
			int msg = m.Msg;

			// Only keyboard and mouse messages count as activity; paint, timer and other messages
			// leave the clock running.
			switch (msg)
			{
				case WM_KEYDOWN:
				case WM_KEYUP:
				case WM_SYSKEYDOWN:
				case WM_SYSKEYUP:
				case WM_MOUSEMOVE:
				case WM_LBUTTONDOWN:
				case WM_LBUTTONUP:
				case WM_LBUTTONDBLCLK:
				case WM_RBUTTONDOWN:
				case WM_RBUTTONUP:
				case WM_RBUTTONDBLCLK:
				case WM_MBUTTONDOWN:
				case WM_MBUTTONUP:
				case WM_MBUTTONDBLCLK:
				case WM_MOUSEWHEEL:
				case WM_XBUTTONDOWN:
				case WM_XBUTTONUP:
				case WM_XBUTTONDBLCLK:
					_lastInputTime = DateTime.Now;
					break;
			} // end switch 
		} // end TrackKeyAndMouseInput

		/// <summary>
		/// Starts the monitoring process
		/// </summary>
		public virtual void Start()
		{
			_lastInputTime = DateTime.Now;
			// The filter sees messages for the whole application thread, so input to any form
			// resets the idle clock.
			Application.AddMessageFilter(this);
			_timer.Start();
			_isRunning = true;
		} // end Start

		/// <summary>
		/// Stops the monitoring process
		/// </summary>
		public virtual void Stop()
		{
			_timer.Stop();
			_isRunning = false;
			// Stop removes the filter, so input arriving while stopped is not recorded; Start sets
			// the clock to now again.
			Application.RemoveMessageFilter(this);
		} // end Stop

		/// <summary>
		/// Resets the clock back to zero; doesn't stop the process though
		/// </summary>
		public virtual void Reset()
		{
			// Calls made while stopped have no effect, because Start resets the clock anyway.
			if (_isRunning)
				_lastInputTime = DateTime.Now;
		} // end Reset

		#endregion Methods

		#region IMessageFilter Members

		bool IMessageFilter.PreFilterMessage(ref Message m)
		{
			ImplementPreFilterMessage(ref m);
			// Returning true would swallow the key or mouse message before any control received
			// it.
			return false; // always return false, as true would prevent the message from being dispatched
		}

		#endregion IMessageFilter Members

		#region Dispose Methods

		protected override void Dispose(bool disposing)
		{
			if(_isRunning)
				base.Dispose (disposing);
			if (disposing)
			{
				if (this._component != null) {
					// The timer was created inside this container, so disposing the container also
					// disposes the timer.
					this._component.Dispose();
				}
				this._component = null;

				if(this._timer != null)
					this._timer.Dispose();
				this._timer = null;
			}
		}
		#endregion Dispose Methods
	} // end ApplicationIdle
} // end Syrinex.Direct.Utility namespace
