/*
 * Extends the property-change arguments with the capture run involved; Run stays null when only
 * the parameterless constructor is used.
 */
using System;

namespace Syrinex.Direct.Utility
{
	[Serializable]
	[System.Runtime.InteropServices.ComVisible(false)]
	[System.Xml.Serialization.XmlType(Namespace = DirectNamespace.DirectUtil)]
	public class CaptureRunEventArgs : ExtendedPropertyChangedEventArgs
	{
		private CaptureRun _run;

		public CaptureRunEventArgs()
			: base()
		{
		}

		public CaptureRunEventArgs(CaptureRun run)
			: this()
		{
			this.Run = run;
		}

		public CaptureRunEventArgs(CaptureRun run, string propName, object oldValue, object newValue)
			: base(propName, oldValue, newValue)
		{
			Run = run;
		}

		public CaptureRun Run
		{
			get { return _run; }
			set { _run = value; }
		}
	}
}
