/*
 * A capture group at transaction level that gets its own CaptureRun when constructed and supplies
 * a Transaction instance for cloning.
 */
using System;
using System.Xml.Serialization;

namespace Syrinex.Direct
{
	[Serializable]
	[XmlType(Namespace=DirectNamespace.Direct)]
	public class Transaction : CaptureGroup
	{
		/// <summary>
		/// Used for deserialization.
		/// </summary>
		public Transaction()
		{
            ParentRun = new CaptureRun();
			Level = CaptureLevel.TransactionLevel;
		}

        protected override CaptureGroup InitClone()
        {
            return new Transaction();
        }
		
	}
}
