/*
 * A message for a run retransmit request. It carries the run id, requested run type, processing
 * date, branch name and capture engine name, with strings starting empty and the date at
 * DateTime.MinValue.
 */
using System;

using Syrinex.Direct.Utility;

using ICSharpCode.SharpZipLib.Zip;

namespace Syrinex.Direct.Messaging
{
    public class RunRetransmitRequest : Message
	{
		private Guid _runId = Guid.Empty;
		/// <summary>
		/// Has no initializer, so RunType starts at the enum's zero value.
		/// </summary>
		private RequestedRunType _runType;
		private DateTime _processingDate = DateTime.MinValue;
		private string _branchName = string.Empty;
		private string _captureEngine = string.Empty;

		public Guid RunId 
		{ 
			get { return _runId; }
			set { _runId = value; }
		}

		public RequestedRunType RunType
		{
			get { return _runType; }
			set { _runType = value; }
		}

		public DateTime ProcessingDate 
		{ 
			get { return _processingDate; }
			set { _processingDate = value; }
		}

		public string BranchName 
		{ 
			get { return _branchName; }
			set { _branchName = value; }
		}

		public string CaptureEngine 
		{ 
			get { return _captureEngine; }
			set { _captureEngine = value; }
		}
	}
}
