/*
 * Gives typed access to the deposit gateway database through LINQ to SQL. The data context class
 * wraps five stored procedures. Each wrapper passes its own MethodInfo and arguments to
 * ExecuteMethodCall, which reads the Function and Parameter attributes to call the named dbo
 * procedure. Rows from two of those procedures are loaded into GetMemoPostSchedulesResult and
 * GetMemoPostAllConfigsResult, whose Column attributes tie each column to a backing field. Every
 * constructor of the context ends by calling the OnCreated partial hook.
 */
namespace Syrinex.Direct.DepositGateway.Services.MemoPost
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Reflection;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;
	using System.Xml.Linq;

	[global::System.Data.Linq.Mapping.DatabaseAttribute(Name="SyrinexDepositGateway")]
	public partial class MemoPostDataClassesDataContext : System.Data.Linq.DataContext
	{
		
		/// <summary>
		/// One attribute-based mapping source is shared by every context built without an explicit
		/// one, so the mapping attributes are read once for all instances.
		/// </summary>
		private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();
		
    #region Extensibility Method Definitions
    /// <summary>
    /// A partial hook; if no implementing part exists, the method and every call to it are dropped.
    /// </summary>
    partial void OnCreated();
    #endregion
		
		/// <summary>
		/// Connects using the SyrinexDepositGatewayConnectionString application setting.
		/// </summary>
		public MemoPostDataClassesDataContext() : 
				base(global::Syrinex.Direct.DepositGateway.Services.Properties.Settings.Default.SyrinexDepositGatewayConnectionString, mappingSource)
		{
			// Each constructor calls OnCreated last, after the base class has set up the
			// connection and mapping.
			OnCreated();
		}
		
		public MemoPostDataClassesDataContext(string connection) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}
		
		/// <summary>
		/// Uses a connection the caller already holds instead of a connection string.
		/// </summary>
		public MemoPostDataClassesDataContext(System.Data.IDbConnection connection) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}
		
		/// <summary>
		/// The mappingSource parameter hides the static field, so the caller's mapping is used
		/// here.
		/// </summary>
		public MemoPostDataClassesDataContext(string connection, MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}
		
		public MemoPostDataClassesDataContext(System.Data.IDbConnection connection, MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}
		
		/// <summary>
		/// Calls dbo.GetMemoPostSchedules; a null argument is sent as a database NULL, and what
		/// that means for filtering is decided by the procedure.
		/// </summary>
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.GetMemoPostSchedules")]
		public ISingleResult<GetMemoPostSchedulesResult> GetMemoPostSchedules([global::System.Data.Linq.Mapping.ParameterAttribute(Name="EnabledSchedulesOnly", DbType="Bit")] System.Nullable<bool> enabledSchedulesOnly)
		{
			// GetCurrentMethod must return this very method, since its attributes and parameter
			// order define the call, and the arguments follow in that same order. An ISingleResult
			// can be enumerated only once.
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), enabledSchedulesOnly);
			return ((ISingleResult<GetMemoPostSchedulesResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.GetMemoPostAllConfigs")]
		public ISingleResult<GetMemoPostAllConfigsResult> GetMemoPostAllConfigs()
		{
			// The procedure takes no arguments, so only the MethodInfo is passed.
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())));
			return ((ISingleResult<GetMemoPostAllConfigsResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.RemoveMemoPostQueuedJobs")]
		public ISingleResult<RemoveMemoPostQueuedJobsResult> RemoveMemoPostQueuedJobs()
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())));
			return ((ISingleResult<RemoveMemoPostQueuedJobsResult>)(result.ReturnValue));
		}
		
		/// <summary>
		/// Returns the procedure's integer return value. ErrorCode and ErrorDescription are
		/// declared as VarChar(16) and VarChar(256).
		/// </summary>
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.UpdateMemoPostJob")]
		public int UpdateMemoPostJob([global::System.Data.Linq.Mapping.ParameterAttribute(Name="MemoPostId", DbType="UniqueIdentifier")] System.Nullable<System.Guid> memoPostId, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="Status", DbType="Int")] System.Nullable<int> status, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="TimeStarted", DbType="DateTime")] System.Nullable<System.DateTime> timeStarted, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="TimeEnded", DbType="DateTime")] System.Nullable<System.DateTime> timeEnded, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="ErrorCode", DbType="VarChar(16)")] string errorCode, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="ErrorDescription", DbType="VarChar(256)")] string errorDescription)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), memoPostId, status, timeStarted, timeEnded, errorCode, errorDescription);
			return ((int)(result.ReturnValue));
		}
		
		/// <summary>
		/// All three ids are nullable Guids, and a null one is sent as a database NULL.
		/// </summary>
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.MarkMerchantItemsForMemoPost")]
		public ISingleResult<MarkMerchantItemsForMemoPostResult> MarkMerchantItemsForMemoPost([global::System.Data.Linq.Mapping.ParameterAttribute(Name="MemoPostJobId", DbType="UniqueIdentifier")] System.Nullable<System.Guid> memoPostJobId, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="MemoPostScheduleId", DbType="UniqueIdentifier")] System.Nullable<System.Guid> memoPostScheduleId, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="ExportConfigId", DbType="UniqueIdentifier")] System.Nullable<System.Guid> exportConfigId)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), memoPostJobId, memoPostScheduleId, exportConfigId);
			return ((ISingleResult<MarkMerchantItemsForMemoPostResult>)(result.ReturnValue));
		}
	}

	/// <summary>
	/// Holds one row from GetMemoPostSchedules; every column except Description is declared NOT
	/// NULL.
	/// </summary>
	public class GetMemoPostSchedulesResult
	{
		
		private System.Guid _ScheduleId;
		
		private string _Description;
		
		private bool _Enabled;
		
		private int _Interval;
		
		private System.DateTime _StartTime;
		
		private System.DateTime _EndTime;
		
		private System.Guid _ExportConfigId;
		
		public GetMemoPostSchedulesResult()
		{
		}
		
		/// <summary>
		/// Storage names the backing field, which LINQ to SQL writes directly when loading rows, so
		/// the setter is not used at that point.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ScheduleId", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid ScheduleId
		{
			get
			{
				return this._ScheduleId;
			}
			set
			{
				// The equality check only skips a redundant assignment; nothing is notified of
				// changes.
				if ((this._ScheduleId != value))
				{
					this._ScheduleId = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Description", DbType="VarChar(50)")]
		public string Description
		{
			get
			{
				return this._Description;
			}
			set
			{
				if ((this._Description != value))
				{
					this._Description = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Enabled", DbType="Bit NOT NULL")]
		public bool Enabled
		{
			get
			{
				return this._Enabled;
			}
			set
			{
				if ((this._Enabled != value))
				{
					this._Enabled = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Interval", DbType="Int NOT NULL")]
		public int Interval
		{
			get
			{
				return this._Interval;
			}
			set
			{
				if ((this._Interval != value))
				{
					this._Interval = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_StartTime", DbType="DateTime NOT NULL")]
		public System.DateTime StartTime
		{
			get
			{
				return this._StartTime;
			}
			set
			{
				if ((this._StartTime != value))
				{
					this._StartTime = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EndTime", DbType="DateTime NOT NULL")]
		public System.DateTime EndTime
		{
			get
			{
				return this._EndTime;
			}
			set
			{
				if ((this._EndTime != value))
				{
					this._EndTime = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ExportConfigId", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid ExportConfigId
		{
			get
			{
				return this._ExportConfigId;
			}
			set
			{
				if ((this._ExportConfigId != value))
				{
					this._ExportConfigId = value;
				}
			}
		}
	}

	/// <summary>
	/// Holds one provider configuration row from GetMemoPostAllConfigs, with the provider's
	/// settings kept as an XML element.
	/// </summary>
	public class GetMemoPostAllConfigsResult
	{
		
		private System.Guid _ProviderId;
		
		private string _ProviderName;
		
		private int _ProviderType;
		
		private string _Description;
		
		private System.Guid _InstitutionId;
		
		private bool _Active;
		
		private System.Xml.Linq.XElement _ProviderConfigXml;
		
		private string _CreatedBy;
		
		/// <summary>
		/// Nullable types back the columns that allow NULL, so a row without a creation date gives
		/// null here.
		/// </summary>
		private System.Nullable<System.DateTime> _CreatedDate;
		
		private string _ModifiedBy;
		
		private System.Nullable<System.DateTime> _ModifiedDate;
		
		public GetMemoPostAllConfigsResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ProviderId", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid ProviderId
		{
			get
			{
				return this._ProviderId;
			}
			set
			{
				if ((this._ProviderId != value))
				{
					this._ProviderId = value;
				}
			}
		}
		
		/// <summary>
		/// CanBeNull is false, so the column is mapped as never null.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ProviderName", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string ProviderName
		{
			get
			{
				return this._ProviderName;
			}
			set
			{
				if ((this._ProviderName != value))
				{
					this._ProviderName = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ProviderType", DbType="Int NOT NULL")]
		public int ProviderType
		{
			get
			{
				return this._ProviderType;
			}
			set
			{
				if ((this._ProviderType != value))
				{
					this._ProviderType = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Description", DbType="VarChar(128)")]
		public string Description
		{
			get
			{
				return this._Description;
			}
			set
			{
				if ((this._Description != value))
				{
					this._Description = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_InstitutionId", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid InstitutionId
		{
			get
			{
				return this._InstitutionId;
			}
			set
			{
				if ((this._InstitutionId != value))
				{
					this._InstitutionId = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Active", DbType="Bit NOT NULL")]
		public bool Active
		{
			get
			{
				return this._Active;
			}
			set
			{
				if ((this._Active != value))
				{
					this._Active = value;
				}
			}
		}
		
		/// <summary>
		/// Maps an Xml column to an XElement and allows null.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ProviderConfigXml", DbType="Xml", CanBeNull=true)]
		public System.Xml.Linq.XElement ProviderConfigXml
		{
			get
			{
				return this._ProviderConfigXml;
			}
			set
			{
				// XElement has no equality operator, so this compares references; a different
				// element with the same content is still assigned.
				if ((this._ProviderConfigXml != value))
				{
					this._ProviderConfigXml = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreatedBy", DbType="VarChar(50)")]
		public string CreatedBy
		{
			get
			{
				return this._CreatedBy;
			}
			set
			{
				if ((this._CreatedBy != value))
				{
					this._CreatedBy = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreatedDate", DbType="DateTime")]
		public System.Nullable<System.DateTime> CreatedDate
		{
			get
			{
				return this._CreatedDate;
			}
			set
			{
				// A null date and a set date compare as different, so switching between them
				// always assigns.
				if ((this._CreatedDate != value))
				{
					this._CreatedDate = value;
				}
			}
		}
		
		/// <summary>
		/// ModifiedBy and ModifiedDate may be NULL, which leaves the string null and the date
		/// without a value.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ModifiedBy", DbType="VarChar(50)")]
		public string ModifiedBy
		{
			get
			{
				return this._ModifiedBy;
			}
			set
			{
				if ((this._ModifiedBy != value))
				{
					this._ModifiedBy = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ModifiedDate", DbType="DateTime")]
		public System.Nullable<System.DateTime> ModifiedDate
		{
			get
			{
				return this._ModifiedDate;
			}
			set
			{
				if ((this._ModifiedDate != value))
				{
					this._ModifiedDate = value;
				}
			}
		}
	}
}
#pragma warning restore 1591
