/*
 * Summarises a capture run by its item count on top of the shared component base; the constructor
 * rejects a null run and takes only the count from it.
 */
using System;

using Syrinex.Direct.Common;

namespace Syrinex.Direct.Messaging
{
    public class RunRecord : CaptureComponentBase
    {
        protected int _runItemCount;

        public RunRecord() { }

        public RunRecord(CaptureRun run) 
        {
            if (run == null)
                throw new ArgumentNullException("run");

            _runItemCount = run.Items.Count;
        }

        public int RunItemCount
        {
            get { return _runItemCount; }
            set { _runItemCount = value; }
        }
    }
}
