/*
 * A message asking for images of one captured item. It carries the item and run ids, the
 * processing date, the capture and export sequence numbers, the raw MICR line, the capturing user,
 * the client, and a list of wanted image types. Every field starts empty, as Guid.Empty or
 * DateTime.MinValue until set.
 */
using System;
using System.Collections.Generic;

using Syrinex.Direct.Utility;

using ICSharpCode.SharpZipLib.Zip;

namespace Syrinex.Direct.Messaging
{
    public class ImageRetransmitRequest : Message
	{
		private DateTime _processingDate = DateTime.MinValue;
		private Guid _itemId = Guid.Empty;
		private Guid _runId = Guid.Empty;
		private string _captureSequenceNumber = string.Empty;
		private string _exportSequenceNumber = string.Empty;
		private string _rawMICR = string.Empty;
		private string _captureUserName = string.Empty;
		private string _clientName = string.Empty;
		/// <summary>
		/// Created once and exposed without a setter, so callers fill it in place.
		/// ImageRetransmitRequestCompleteMessage.NewMessage builds one image wrapper for each
		/// entry.
		/// </summary>
		private List<ImageType> _imagetypes = new List<ImageType>();

		public Guid ItemId 
		{ 
			get { return _itemId; }
			set { _itemId = value; }
		}

		public DateTime ProcessingDate 
		{ 
			get { return _processingDate; }
			set { _processingDate = value; }
		}

		public Guid RunId 
		{ 
			get { return _runId; }
			set { _runId = value; }
		}

		public string CaptureSequenceNumber 
		{ 
			get { return _captureSequenceNumber; }
			set { _captureSequenceNumber = value; }
		}
		
		/// <summary>
		/// An empty export sequence is shown as N/A in the conversation Id.
		/// </summary>
		public string ExportSequenceNumber 
		{ 
			get { return _exportSequenceNumber; }
			set { _exportSequenceNumber = value; }
		}

		public string RawMicr
		{
			get { return _rawMICR; }
			set { _rawMICR = value; }
		}

		public string CaptureUserName 
		{ 
			get { return _captureUserName; }
			set { _captureUserName = value; }
		}

		public string ClientName 
		{ 
			get { return _clientName; }
			set { _clientName = value; }
		}

		public List<ImageType> Imagetypes
		{
			get { return _imagetypes; }
		}
	}
}
