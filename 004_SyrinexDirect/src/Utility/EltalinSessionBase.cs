/*
 * Defines the request object that a caller fills, hands to a session and then blocks on, plus the
 * abstract session that processes such requests. A worker later calls SetComplete, which stores
 * the response and signals the request's event so that WaitToComplete returns true. Sessions keep
 * a lock-guarded queue of document ids and publish request counts and response times to two named
 * performance counters.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Syrinex.Direct.Configuration;
using Syrinex.EvvaDex.PerformanceCounters;
using System.Threading;

namespace Syrinex.Direct.Utility
{
    public class EltalinRequestBase
    {
        public string ItemId;
        public string DocName;
        public byte[] Image;
        public uint ImageLength;
        public string Micr;
        public string ScanName;
        public string Refr;
        public bool Reconnect;
        /// <summary>
        /// Starts unsignalled; SetComplete sets it and Reset clears it again, so a reused request
        /// does not report an earlier completion.
        /// </summary>
        protected ManualResetEvent _readyEvent = new ManualResetEvent(false);
        protected Stopwatch _stopwatch = new Stopwatch();
        public string Amount;
        public DirectClientApplication InputChannel;
        public string ProfileName;

    	public ManualResetEvent ReadyEvent
        {
            get { return _readyEvent; }
        }

    	public Stopwatch Timer
        {
            get{ return _stopwatch;}
        }

    	protected bool _complete = true;
        /// <summary>
        /// Default wait in milliseconds: 5 * 60 * 1000 = 300000, five minutes.
        /// </summary>
        protected int _timeout = 5 * 60 * 1000;

    	public int SetTimeOut
        {
            get { return _timeout; }
            set { _timeout = value; }
        }
        /// <summary>
        /// Prepares the object for reuse: clears the ids and image, unsignals the event, lets the
        /// subclass install a fresh response and zeroes the timer.
        /// </summary>
        public void Reset()
        {
            ItemId = string.Empty;
            DocName = String.Empty;
            Image = null;
            _readyEvent.Reset();
            InitializeResponse();
            _stopwatch.Reset();
        }
        public virtual void InitializeResponse()
        {

        }
        /// <summary>
        /// The response is stored before the event is set, so a thread released from WaitToComplete
        /// reads the new response rather than the old one.
        /// </summary>
        public void SetComplete(object response)
        {
            SetResponse(response);
            _readyEvent.Set();
        }

        public virtual void SetResponse(object response)
        {
        }
        public bool WaitToComplete()
        {
            return WaitToComplete(_timeout);
        }
        /// <summary>
        /// Returns true once SetComplete has run, false if timeoutMS elapses first.
        /// </summary>
        public bool WaitToComplete(int timeoutMS)
        {
            return _readyEvent.WaitOne(timeoutMS, false);
        }
    }

	public abstract class EltalinSessionBase
    {
        public const string CarRequestCount = "CAR Requests";
        public const string CarResponseTime = "CAR Response Time";

        protected object _start = new object();
        protected object _done = new object();
        /// <summary>
        /// Document ids queued by AddToClearQueue, which locks on this queue object; 150 is only
        /// the starting capacity.
        /// </summary>
        protected Queue<string> _clearQueue = new Queue<string>(150);

        public AmountRecognitionConfiguration Config { get; set; }
        protected int _requestCount;
        protected int _timeout = 300000; // 5 Minutes

        public int RequestCount { get { return _requestCount; } }

        public int SetTimeout
        {
            get { return _timeout; }
            set { _timeout = value; }
        }

        public virtual void Close()
        {
        }

        public virtual void SendRequestForProcessing(EltalinRequestBase request)
        {
        }

        public abstract CarLarResults GetResults(EltalinRequestBase request);

        protected void AddToClearQueue(string docId)
        {
            lock (_clearQueue)
                _clearQueue.Enqueue(docId);
        }
        /// <summary>
        /// Writes the value to the counter named by CarRequestCount; UpdateResponseTime does the
        /// same for CarResponseTime.
        /// </summary>
        protected void UpdateRequestCount(long count)
        {
            PerformanceCounterController.Instance.SetPerformanceCounterValue(CarRequestCount, count);
        }
        protected void UpdateResponseTime(long time)
        {
            PerformanceCounterController.Instance.SetPerformanceCounterValue(CarResponseTime, time);
        }
    }
}
