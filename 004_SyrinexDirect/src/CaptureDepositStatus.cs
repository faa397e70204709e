using System;
using System.Data.SqlTypes;
using Syrinex.EvvaDex;
using System.Diagnostics;

namespace Syrinex.Direct
{
	/// <summary>
	/// A flat status record for a deposit. Clone is shallow, which is enough because every field is
	/// a value type or a string.
	/// </summary>
	[Serializable]
	[DebuggerDisplay("DepositId = {DepositId}")]
	public class CaptureDepositStatus : ICloneable
	{
		private String _sourceName = String.Empty;
		private Guid _branchId = Guid.Empty;
		private Guid _depositId;
		private DepositStatusType _depositStatus = DepositStatusType.None;
		private DateTime _depositStatusChangeDate;
		private DepositStageType _depositStage;
		private String _assemblyVersion;
		private String _captureEngineName;
		private Guid _healthCheckId;
		private DateTime _healthCheckDate;
		private DirectClientApplication _depositOrigin;
		private DateTime _depositProcessingDate;
		private DateTime _depositUploadTime;
		private Int32 _depositItemCount;
		private Int32 _depositItemsCancelledOrDeletedCount;
		private Int32 _depositCreditItemCount;
		private Currency _depositCreditAmount = 0;
		private Int32 _depositDebitItemCount;
		private Currency _depositDebitAmount = 0;
		private Int32 _transmittedItemCount;

		public CaptureDepositStatus()
		{

		}

		#region "public properties"
		/// <summary>
		/// Gets or sets the number of documents sent by TransmitDocument.
		/// </summary>
		/// <value>The number of documents sent by TransmitDocument.</value>
		public Int32 TransmittedItemCount
		{
			get { return _transmittedItemCount; }
			set { _transmittedItemCount = value; }
		}

		/// <summary>
		/// Gets or sets the name of the capture source (Scanner Name)
		/// </summary>
		/// <value>The name of the source.</value>
		public String SourceName
		{
			get { return _sourceName; }
			set { _sourceName = value; }
		}

		/// <summary>
		/// Gets or sets the branch id.
		/// </summary>
		/// <value>The branch id.</value>
		public Guid BranchId
		{
			get { return _branchId; }
			set { _branchId = value; }
		}

		/// <summary>
		/// Gets the deposit id.
		/// </summary>
		/// <value>The deposit id.</value>
		public Guid DepositId
		{
			get { return _depositId; }
			set { _depositId = value;
			}
		}

		/// <summary>
		/// Gets or sets the deposit status.
		/// </summary>
		/// <value>The deposit status.</value>
		public DepositStatusType DepositStatus
		{
			get { return _depositStatus; }
			set { _depositStatus = value; }
		}

		/// <summary>
		/// Gets or sets the deposit status change date.
		/// </summary>
		/// <value>The deposit status change date.</value>
		public DateTime DepositStatusChangeDate
		{
			get { return _depositStatusChangeDate; }
			set { _depositStatusChangeDate = value; }
		}


		/// <summary>
		/// Gets or sets the deposit stage.
		/// </summary>
		/// <value>The deposit stage.</value>
		public DepositStageType DepositStage
		{
			get { return _depositStage; }
			set { _depositStage = value; }
		}

		/// <summary>
		/// Gets or sets the assembly version.
		/// </summary>
		/// <value>The assembly version.</value>
		public String AssemblyVersion
		{
			get { return _assemblyVersion; }
			set { _assemblyVersion = value; }
		}

		/// <summary>
		/// Gets or sets the name of the capture engine.
		/// </summary>
		/// <value>The name of the capture engine.</value>
		public String CaptureEngineName
		{
			get { return _captureEngineName; }
			set { _captureEngineName = value; }
		}

		/// <summary>
		/// Gets or sets the health check id.
		/// </summary>
		/// <value>The health check id.</value>
		public Guid HealthCheckId
		{
			get { return _healthCheckId; }
			set { _healthCheckId = value; }
		}

		/// <summary>
		/// Gets or sets the health check date.
		/// </summary>
		/// <value>The health check date.</value>
		public DateTime HealthCheckDate
		{
			get { return _healthCheckDate; }
			set { _healthCheckDate = value; }
		}

		/// <summary>
		/// Gets or sets the deposit origin.
		/// </summary>
		/// <value>The deposit origin.</value>
		public DirectClientApplication DepositOrigin
		{
			get { return _depositOrigin; }
			set { _depositOrigin = value; }
		}

		/// <summary>
		/// Gets or sets the deposit processing date.
		/// </summary>
		/// <value>The deposit processing date.</value>
		public DateTime DepositProcessingDate
		{
			get { return _depositProcessingDate; }
			set { _depositProcessingDate = value; }
		}

		/// <summary>
		/// Gets or sets the deposit upload time.
		/// </summary>
		/// <value>The deposit upload time.</value>
		public DateTime DepositUploadTime
		{
			get { return _depositUploadTime; }
			set { _depositUploadTime = value; }
		}

		/// <summary>
		/// Gets or sets the deposit item count.
		/// </summary>
		/// <value>The deposit item count.</value>
		public Int32 DepositItemCount
		{
			get { return _depositItemCount; }
			set { _depositItemCount = value; }
		}

		/// <summary>
		/// Gets or sets the deposit item cancelled or deleted count.
		/// </summary>
		/// <value>The deposit item cancelled or deleted count.</value>
		public Int32 DepositItemsCancelledOrDeletedCount
		{
			get { return _depositItemsCancelledOrDeletedCount; }
			set { _depositItemsCancelledOrDeletedCount = value; }
		}

		/// <summary>
		/// Gets or sets the deposit credit item count.
		/// </summary>
		/// <value>The deposit credit item count.</value>
		public Int32 DepositCreditItemCount
		{
			get { return _depositCreditItemCount; }
			set { _depositCreditItemCount = value; }
		}

		/// <summary>
		/// Gets or sets the deposit credit amount.
		/// </summary>
		/// <value>The deposit credit amount.</value>
		public Currency DepositCreditAmount
		{
			get { return _depositCreditAmount; }
			set { _depositCreditAmount = value; }
		}

		/// <summary>
		/// Gets or sets the deposit debit item count.
		/// </summary>
		/// <value>The deposit debit item count.</value>
		public Int32 DepositDebitItemCount
		{
			get { return _depositDebitItemCount; }
			set { _depositDebitItemCount = value; }
		}

		/// <summary>
		/// Gets or sets the deposit debit amount.
		/// </summary>
		/// <value>The deposit debit amount.</value>
		public Currency DepositDebitAmount
		{
			get { return _depositDebitAmount; }
			set { _depositDebitAmount = value; }
		}

		/// <summary>
		/// Gets or sets the work type name.
		/// </summary>
		/// <value>The name of the work type.</value>
		public String WorkTypeName
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the device id.
		/// </summary>
		/// <value>The device id.</value>
		public string DeviceId
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the submit id.
		/// </summary>
		/// <value>The submit id.</value>
		public Guid SubmitId
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the client id.
		/// </summary>
		/// <value>The client id.</value>
		public Guid ClientId
		{
			get;
			set;
		}
		#region User Name
		/// <summary>
		/// Gets or sets the name of the user.
		/// </summary>
		/// <value>The name of the user.</value>
		public String UserName
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the deposit created.
		/// </summary>
		/// <value>The deposit created.</value>
		public DateTime DepositCreatedTime
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the deposit last activated.
		/// </summary>
		/// <value>The deposit last activated.</value>
		public DateTime DepositLastActivated
		{
			get;
			set;
		}

		#endregion



		#endregion

		#region "public methods"
		/// <summary>
		/// Gets the sql safe version.
		/// </summary>
		/// <returns></returns>
		public CaptureDepositStatus GetSqlSafeVersion()
		{
			// Returns a copy with every DateTime converted for SQL storage, and leaves this
			// instance untouched.
			CaptureDepositStatus result = (CaptureDepositStatus)this.Clone();

			DateTime minSqlDateTime = (DateTime)SqlDateTime.MinValue;

			result.DepositCreatedTime = GetSqlDateTime(this.DepositCreatedTime);
			result.DepositLastActivated = GetSqlDateTime(this.DepositLastActivated);
			result.DepositProcessingDate = GetSqlDateTime(this.DepositProcessingDate);
			result.DepositStatusChangeDate = GetSqlDateTime(this.DepositStatusChangeDate);
			result.DepositUploadTime = GetSqlDateTime(this.DepositUploadTime);
			result.HealthCheckDate = GetSqlDateTime(this.HealthCheckDate);

			return result;
		}
		#endregion

		#region "private methods"
		/// <summary>
		/// Gets the sql date time.
		/// </summary>
		/// <param name="dt">The dt.</param>
		/// <returns></returns>
		private DateTime GetSqlDateTime(DateTime dt)
		{
			// ToUniversalTime treats an Unspecified kind as local time, so the result depends on
			// the machine's time zone.
			DateTime result = dt.ToUniversalTime();
			
			DateTime minSqlDateTime = (DateTime)SqlDateTime.MinValue;
			
			// DateTime.MinValue, the default for any unset date, falls below the SQL minimum, so
			// it is replaced by the SQL minimum.
			if (dt < minSqlDateTime)
			{
				dt = minSqlDateTime;
				result = new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second);
			}
			else
			{
				// Formats the value with its offset and parses it back. The parse returns local
				// time, so the value that comes back is local, not UTC.
				result = DateTime.Parse(result.ToString("yyyy-MM-ddTHH:mm:sszzzz"));
			}
			
			return result;
		}

		#endregion

		#region ICloneable Members

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>
		/// A new object that is a copy of this instance.
		/// </returns>
		public object Clone()
		{
			return this.MemberwiseClone();
		}

		#endregion
}
}
