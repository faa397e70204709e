using System.Xml.Serialization;
using System;
using Syrinex.Direct.Collections;

namespace Syrinex.Direct
{
	/// <summary>Transmission object for capture</summary>
	[Serializable]
	[XmlType(Namespace = Namespaces.Direct)]
	public class CaptureRunTransmission : CaptureComponentBase
	{
		/// <summary>
		/// RunItemCount is the size of the whole run, while TransmissionItemCount counts what this
		/// payload carries, so the two can differ.
		/// </summary>
		private int _runItemCount;
		private int _transmissionItemCount;
		/// <summary>
		/// Starts out null until it is set or filled by deserialisation.
		/// </summary>
		private CaptureItemCollection _items;
		private double _captureSequenceBase;
		private DateTime _processingDate = DateTime.MinValue;
		private DateTime _transmissionDate = DateTime.MinValue;
		private String _CaptureServerName = String.Empty;
		private Guid _runId = Guid.Empty;

		public CaptureRunTransmission() { }

		/// <summary>
		/// Gets or sets the capture sequence base
		/// </summary>
		public double CaptureSequenceBase
		{
			get { return _captureSequenceBase; }
			set { _captureSequenceBase = value; }
		}

		public String CaptureServerName
		{
			get { return _CaptureServerName; }
			set { _CaptureServerName = value; }
		}

		/// <summary>
		/// Producton date
		/// </summary>
		public DateTime ProcessingDate
		{
			get { return _processingDate; }
			set { _processingDate = value; }
		}

		/// <summary>
		/// Date and Time the run was sent from the scanner
		/// </summary>
		public DateTime TransmissionDate
		{
			get { return _transmissionDate; }
			set { _transmissionDate = value; }
		}

		/// <summary>
		/// Run Item count
		/// </summary>
		public int RunItemCount
		{
			get { return _runItemCount; }
			set { _runItemCount = value; }
		}

		/// <summary>
		/// Transmitted object count
		/// </summary>
		public int TransmissionItemCount
		{
			get { return _transmissionItemCount; }
			set { _transmissionItemCount = value; }
		}

		/// <summary>
		/// Run Id
		/// </summary>
		public Guid RunId
		{
			get { return _runId; }
			set { _runId = value; }
		}

		/// <summary>
		/// Each listed type gets its own element name, so a derived item written here is read back
		/// as that same type, not as the base type.
		/// </summary>
		[XmlArray("Items"), XmlArrayItem(typeof(CaptureItemBase)), XmlArrayItem(typeof(PhysicalItem)),
			XmlArrayItem(typeof(VirtualItem))]
		public CaptureItemCollection Items
		{
			get { return _items; }
			set { _items = value; }
		}

		/// <summary>
		/// Hashes on Id alone, so transmissions sharing an Id land in the same hash bucket.
		/// </summary>
		public override int GetHashCode()
		{
			return this.Id.GetHashCode();
		}
	}
}
