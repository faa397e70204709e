/*
 * Carries an approval audit record as a message. The Message subclass owns one
 * ApprovalAuditMessageContent instance, and every public property reads or writes straight through
 * to the matching property on it, so the message keeps no values of its own. The content class
 * holds the real values with non-null defaults. A freshly built record therefore reports empty
 * strings, Guid.Empty, DateTime.MinValue and ApprovalStatus.Failed until a caller assigns values.
 */
using System;

using Syrinex.Direct.Utility;

using ICSharpCode.SharpZipLib.Zip;

namespace Syrinex.Direct.Messaging
{
	public class ApprovalAuditMessage : Message
	{
		/// <summary>
		/// Created once per message and never replaced here, so a setter on the message and a read
		/// of the content always see the same value.
		/// </summary>
		private ApprovalAuditMessageContent _content = new ApprovalAuditMessageContent();

		public ApprovalAuditMessage() { }

		public String UserName 
		{ 
			get { return _content.UserName; }
			set { _content.UserName = value; }
		}

		public String MachineName 
		{ 
			get { return _content.MachineName; }
			set { _content.MachineName = value; }
		}

		public DateTime ProcessingDate 
		{ 
			get { return _content.ProcessingDate; }
			set { _content.ProcessingDate = value; }
		}

		public String Approver 
		{ 
			get { return _content.Approver; }
			set { _content.Approver = value; }
		}

		public String Privilege 
		{ 
			get { return _content.Privilege; }
			set { _content.Privilege = value; }
		}
		
		public Guid DepositId 
		{ 
			get { return _content.DepositId; }
			set { _content.DepositId = value; }
		}
		
		public String TrackingNumber 
		{ 
			get { return _content.TrackingNumber; }
			set { _content.TrackingNumber = value; }
		}

		public Guid ItemId 
		{ 
			get { return _content.ItemId; }
			set { _content.ItemId = value; }
		}
		
		public String CaptureSequence 
		{ 
			get { return _content.CaptureSequence; }
			set { _content.CaptureSequence = value; }
		}

		/// <summary>
		/// The status comes from the content default, so a record whose status is never set reads
		/// as Failed rather than approved.
		/// </summary>
		public ApprovalStatus ApprovalStatus 
		{ 
			get { return _content.ApprovalStatus; }
			set { _content.ApprovalStatus = value; }
		}

	}

	/// <summary>
	/// Strings start empty rather than null, so readers need no null checks unless a caller assigns
	/// null.
	/// </summary>
	public sealed class ApprovalAuditMessageContent : MessageContent
	{
		private string _userName = string.Empty;
		private string _machineName = string.Empty;
		/// <summary>
		/// DateTime.MinValue marks a processing date that has not been set.
		/// </summary>
		private DateTime _processingDate = DateTime.MinValue;
		private string _approver = string.Empty;
		private string _privilege = string.Empty;
		private Guid _depositId = Guid.Empty;
		private string _trackingNumber = string.Empty;
		private Guid _itemId = Guid.Empty;
		private string _captureSequence = string.Empty;
		/// <summary>
		/// Failed is the starting status until a caller overrides it.
		/// </summary>
		private ApprovalStatus _approvalStatus = ApprovalStatus.Failed;

		public ApprovalAuditMessageContent() { }

		public String UserName 
		{ 
			get { return _userName; }
			set { _userName = value; }
		}

		public String MachineName 
		{ 
			get { return _machineName; }
			set { _machineName = value; }
		}

		public DateTime ProcessingDate 
		{ 
			get { return _processingDate; }
			set { _processingDate = value; }
		}

		public String Approver 
		{ 
			get { return _approver; }
			set { _approver = value; }
		}

		public String Privilege 
		{ 
			get { return _privilege; }
			set { _privilege = value; }
		}
		
		public Guid DepositId 
		{ 
			get { return _depositId; }
			set { _depositId = value; }
		}
		
		public String TrackingNumber 
		{ 
			get { return _trackingNumber; }
			set { _trackingNumber = value; }
		}

		public Guid ItemId 
		{ 
			get { return _itemId; }
			set { _itemId = value; }
		}
		
		public String CaptureSequence 
		{ 
			get { return _captureSequence; }
			set { _captureSequence = value; }
		}

		public ApprovalStatus ApprovalStatus 
		{ 
			get { return _approvalStatus; }
			set { _approvalStatus = value; }
		}
	}
}
