/*
 * Holds one row returned by the RemoveMemoPostQueuedJobs call on the memo post data context, with
 * Column attributes binding each result column to a private field.
 * MemoPostDataController.RemoveMemoPostQueuedJobs copies only DepositId, ItemId, JobId, ProviderId
 * and ScheduleId into a MemoPostJob. The time, status and error columns are carried here but not
 * read by that method. Setters assign only when the value changes.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Syrinex.Direct.DepositGateway.Services.MemoPost
{
    /// <summary>
    /// Needs a public parameterless constructor so LINQ to SQL can create one instance per row
    /// before writing the fields through their Storage names.
    /// </summary>
    public class RemoveMemoPostQueuedJobsResult
    {
        /// <summary>
        /// MemoPostedId, JobId and ItemId are plain Guid fields matching NOT NULL columns, so they
        /// never hold null; the remaining columns may be NULL.
        /// </summary>
        private Guid _MemoPostedId;

        private Guid _JobId;

        private Guid _ItemId;

        private System.Nullable<Guid> _DepositId;

        private System.Nullable<DateTime> _TimeStarted;

        private System.Nullable<DateTime> _TimeEnded;

        private System.Nullable<int> _Status;

        private System.Nullable<Guid> _ProviderId;

        private System.Nullable<Guid> _ScheduleId;

        private string _ErrorCode;

        private string _ErrorDescription;

        /// <summary>
        /// Empty because every value comes from the column mapping after construction.
        /// </summary>
        public RemoveMemoPostQueuedJobsResult()
        {
        }

        /// <summary>
        /// NOT NULL in DbType records that the column cannot be NULL, matching this non-nullable
        /// Guid property.
        /// </summary>
        [Column(Storage = "_MemoPostedId", DbType = "UniqueIdentifier NOT NULL")]
        public Guid MemoPostedId
        {
            get
            {
                return this._MemoPostedId;
            }
            set
            {
                // For plain Guid values the inequality compares the full 128-bit value, so
                // assigning an equal Guid leaves the field as it is.
                if ((this._MemoPostedId != value))
                {
                    this._MemoPostedId = value;
                }
            }
        }

        [Column(Storage = "_JobId", DbType = "UniqueIdentifier NOT NULL")]
        public Guid JobId
        {
            get
            {
                return this._JobId;
            }
            set
            {
                if ((this._JobId != value))
                {
                    this._JobId = value;
                }
            }
        }

        [Column(Storage = "_ItemId", DbType = "UniqueIdentifier NOT NULL")]
        public Guid ItemId
        {
            get
            {
                return this._ItemId;
            }
            set
            {
                if ((this._ItemId != value))
                {
                    this._ItemId = value;
                }
            }
        }

        /// <summary>
        /// The controller reads DepositId.Value, so a row with a NULL DepositId throws
        /// InvalidOperationException and stops that method's loop, leaving a partial list.
        /// </summary>
        [Column(Storage = "_DepositId", DbType = "UniqueIdentifier")]
        public System.Nullable<Guid> DepositId
        {
            get
            {
                return this._DepositId;
            }
            set
            {
                if ((this._DepositId != value))
                {
                    this._DepositId = value;
                }
            }
        }

        /// <summary>
        /// TimeStarted and TimeEnded stay null when their columns are NULL, and nothing in this
        /// type fills in a default time.
        /// </summary>
        [Column(Storage = "_TimeStarted", DbType = "DateTime")]
        public System.Nullable<DateTime> TimeStarted
        {
            get
            {
                return this._TimeStarted;
            }
            set
            {
                if ((this._TimeStarted != value))
                {
                    this._TimeStarted = value;
                }
            }
        }

        [Column(Storage = "_TimeEnded", DbType = "DateTime")]
        public System.Nullable<DateTime> TimeEnded
        {
            get
            {
                return this._TimeEnded;
            }
            set
            {
                if ((this._TimeEnded != value))
                {
                    this._TimeEnded = value;
                }
            }
        }

        /// <summary>
        /// Status is a raw integer; nothing in this type maps it to an enum or checks its range.
        /// </summary>
        [Column(Storage = "_Status", DbType = "Int")]
        public System.Nullable<int> Status
        {
            get
            {
                return this._Status;
            }
            set
            {
                if ((this._Status != value))
                {
                    this._Status = value;
                }
            }
        }

        /// <summary>
        /// ProviderId and ScheduleId are also read with Value by the controller, so a NULL in
        /// either ends that loop the same way DepositId does.
        /// </summary>
        [Column(Storage = "_ProviderId", DbType = "UniqueIdentifier")]
        public System.Nullable<Guid> ProviderId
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

        [Column(Storage = "_ScheduleId", DbType = "UniqueIdentifier")]
        public System.Nullable<Guid> ScheduleId
        {
            get
            {
                return this._ScheduleId;
            }
            set
            {
                if ((this._ScheduleId != value))
                {
                    this._ScheduleId = value;
                }
            }
        }

        /// <summary>
        /// VarChar(16) records the declared size only. ErrorCode and ErrorDescription are not
        /// copied onto MemoPostJob by RemoveMemoPostQueuedJobs.
        /// </summary>
        [Column(Storage = "_ErrorCode", DbType = "VarChar(16)")]
        public string ErrorCode
        {
            get
            {
                return this._ErrorCode;
            }
            set
            {
                if ((this._ErrorCode != value))
                {
                    this._ErrorCode = value;
                }
            }
        }

        /// <summary>
        /// VarChar(256) records the declared size; the string is stored as received, with no
        /// trimming or length check in the setter.
        /// </summary>
        [Column(Storage = "_ErrorDescription", DbType = "VarChar(256)")]
        public string ErrorDescription
        {
            get
            {
                return this._ErrorDescription;
            }
            set
            {
                if ((this._ErrorDescription != value))
                {
                    this._ErrorDescription = value;
                }
            }
        }
    }
}
