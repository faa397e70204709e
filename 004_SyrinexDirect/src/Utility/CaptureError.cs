/*
 * Describes a named capture error: code, short and long message, criticality, visibility, reject
 * key and the image side it concerns. Errors are copied through Clone. A static registry of known
 * errors is shared through AvailableErrorCodes, and ZeroAmount builds one predefined error the
 * first time it is read.
 */
using System;
using Syrinex.Direct.Collections;
using Syrinex.EvvaDex.Resourcing;
using SolneRo;

namespace Syrinex.Direct.Utility
{
	[Serializable]
	[System.Xml.Serialization.XmlType(Namespace = DirectNamespace.DirectUtil)]
	public class CaptureError : NameBase, ICloneable
	{
		#region Constructors

		public CaptureError()
		{
		}

		public CaptureError(string name, string message)
			: this()
		{
			this.Name = name;
			this.Message = message;
		}

		#endregion Constructors

		#region Properties

		public int Code
		{
			get { return _code; }
			set { _code = value; }
		}

		public string Message
		{
			get { return _message; }
			set { _message = value; }
		}

		public string LongMessage
		{
			get { return _longMessage; }
			set { _longMessage = value; }
		}

		public bool IsCritical
		{
			get { return _isCritical; }
			set { _isCritical = value; }
		}

		public bool Visible
		{
			get { return _visible; }
			set { _visible = value; }
		}
		
		public string RejectKeyName
		{
			get { return this._rejectKeyName; }
			set { _rejectKeyName = value; }
		}

		public ItemSide Image
		{
			get { return _image; }
			set { _image = value; }
		}

		/// <summary>
		/// Field-by-field copy of the eight properties shown here into a fresh instance, which
		/// starts from the same field defaults as any new error.
		/// </summary>
		public object Clone()
		{
			CaptureError ce = new CaptureError();
			ce.Name = this.Name;
			ce.Code = this.Code;
			ce.Message = this.Message;
			ce.IsCritical = this.IsCritical;
			ce.Visible = this.Visible;
			ce.Image = this.Image;
			ce.LongMessage = this.LongMessage;
			ce.RejectKeyName = this.RejectKeyName;
			return ce;
		}

		#endregion Properties

		#region Static Properties

		/// <summary>
		/// Static and settable, so one collection is shared by every caller;
		/// CaptureItemAnalysis.HasCriticalErrors looks error names up in it.
		/// </summary>
		public static CaptureErrorCollection AvailableErrorCodes
		{
			get { return _availableErrorCodes; }
			set { _availableErrorCodes = value; }
		}

		public static CaptureError ZeroAmount
		{
			get
			{
				// Created once and cached in _amountError, so later reads return the same
				// instance. Message is not assigned directly but through a callback handed to
				// ClientResourceManager.Current.Bind, which sets it to the AmountIsZero resource
				// text.
				if (_amountError == null)
				{
					_amountError = new CaptureError();
					_amountError.Name = "AmountCaptureError_hc";
					_amountError.RejectKeyName = "Amount";
					ClientResourceManager.Current.Bind(
						resources => _amountError.Message = Syrinex.Direct.Properties.Resources.AmountIsZero);
				}

				return _amountError;
			}
		}

		#endregion Static Properties
		#region Fields

		private string _message = string.Empty;
		private string _longMessage = string.Empty;
		private int _code;
		private bool _isCritical;
		/// <summary>
		/// Visible defaults to true and Image to Front, so a new error is shown and refers to the
		/// front side unless these are set.
		/// </summary>
		private bool _visible = true;
		private string _rejectKeyName = string.Empty;
		private ItemSide _image = ItemSide.Front;
		private static CaptureErrorCollection _availableErrorCodes;
		private static CaptureError _amountError;
		#endregion Fields

	} // end CaptureError
} // end Syrinex.Direct.Utility namespace
