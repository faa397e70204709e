/*
 * Holds one row returned by the MarkMerchantItemsForMemoPost call on the memo post data context.
 * Each Column attribute binds a result column to a private field.
 * MemoPostDataController.GetMerchantDepositItemsToMemoPost reads these rows and copies them into
 * MemoPostJob objects. It calls Value on every nullable Guid and on Amount, so a row with any of
 * those columns null ends that loading loop. The setters assign only when the value differs and
 * raise no change notifications.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Syrinex.Direct.DepositGateway.Services.MemoPost
{
    /// <summary>
    /// A plain result shape with a public parameterless constructor, which LINQ to SQL needs in
    /// order to create one instance per returned row before filling its fields.
    /// </summary>
    public class MarkMerchantItemsForMemoPostResult
    {
        /// <summary>
        /// Every field is either nullable or a reference type, so a NULL column arrives here as
        /// null instead of failing while the row is materialized.
        /// </summary>
        private System.Nullable<Guid> _MemoPostId;

        private string _MerchantName;

        private System.Nullable<Guid> _MerchantId;

        private System.Nullable<Guid> _ProviderId;

        private System.Nullable<Guid> _ScheduleId;

        private System.Nullable<Guid> _JobId;

        private System.Nullable<Guid> _DepositId;

        private System.Nullable<Guid> _ItemId;

        private System.Nullable<decimal> _Amount;

        private string _TranCode;

        private string _Account;

        /// <summary>
        /// Empty on purpose: all state comes from the column mapping after construction, so nothing
        /// here sets defaults.
        /// </summary>
        public MarkMerchantItemsForMemoPostResult()
        {
        }

        /// <summary>
        /// Storage names the backing field, so LINQ to SQL writes the column value straight into
        /// _MemoPostId rather than going through the setter. The setter matters only to code that
        /// assigns the property itself.
        /// </summary>
        [Column(Storage = "_MemoPostId", DbType = "UniqueIdentifier")]
        public System.Nullable<Guid> MemoPostId
        {
            get
            {
                return this._MemoPostId;
            }
            set
            {
                // The inequality test on two Nullable<Guid> values is false when both are null, so
                // assigning null over null changes nothing. The same pattern repeats in every
                // setter of this type.
                if ((this._MemoPostId != value))
                {
                    this._MemoPostId = value;
                }
            }
        }

        /// <summary>
        /// VarChar(50) records the declared column size only; the string is neither trimmed nor
        /// length-checked here, and the controller copies it as is.
        /// </summary>
        [Column(Storage = "_MerchantName", DbType = "VarChar(50)")]
        public string MerchantName
        {
            get
            {
                return this._MerchantName;
            }
            set
            {
                if ((this._MerchantName != value))
                {
                    this._MerchantName = value;
                }
            }
        }

        /// <summary>
        /// MerchantId, ProviderId, ScheduleId, JobId, DepositId and ItemId are all read with Value
        /// by the controller. A NULL in any of them throws InvalidOperationException there.
        /// </summary>
        [Column(Storage = "_MerchantId", DbType = "UniqueIdentifier")]
        public System.Nullable<Guid> MerchantId
        {
            get
            {
                return this._MerchantId;
            }
            set
            {
                if ((this._MerchantId != value))
                {
                    this._MerchantId = value;
                }
            }
        }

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

        [Column(Storage = "_JobId", DbType = "UniqueIdentifier")]
        public System.Nullable<Guid> JobId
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

        [Column(Storage = "_ItemId", DbType = "UniqueIdentifier")]
        public System.Nullable<Guid> ItemId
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
        /// The controller copies this with Amount.Value, so a NULL amount throws
        /// InvalidOperationException and ends the loop that is building the job list.
        /// </summary>
        [Column(Storage = "_Amount", DbType = "Decimal(0,0)")]
        public System.Nullable<decimal> Amount
        {
            get
            {
                return this._Amount;
            }
            set
            {
                if ((this._Amount != value))
                {
                    this._Amount = value;
                }
            }
        }

        /// <summary>
        /// Account and TranCode both declare VarChar(19). Unlike the Guid and Amount columns, they
        /// are copied into MemoPostJob without any null check, so a NULL simply becomes a null
        /// string.
        /// </summary>
        [Column(Storage = "_Account", DbType = "VarChar(19)")]
        public string Account
        {
            get
            {
                return this._Account;
            }
            set
            {
                if ((this._Account != value))
                {
                    this._Account = value;
                }
            }
        }

        [Column(Storage = "_TranCode", DbType = "VarChar(19)")]
        public string TranCode
        {
            get
            {
                return this._TranCode;
            }
            set
            {
                if ((this._TranCode != value))
                {
                    this._TranCode = value;
                }
            }
        }
    }
}
