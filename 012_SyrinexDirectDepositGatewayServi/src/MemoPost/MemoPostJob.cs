using System;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Services.MemoPost
{
    /// <summary>
    /// Class to represent internal memopost
    /// </summary>
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.depositgateway.example/direct/depositgateway/memopostcommon")]
    public class MemoPostJob : ICloneable
    {
        /// <summary>
        /// Status values for memo posting
        /// </summary>
        public enum MemoPostStatus
        {
            /// <summary>
            /// Successfull memopost
            /// </summary>
            Success,
            /// <summary>
            /// unsuccessfull memopost
            /// </summary>
            Failed,
            /// <summary>
            /// The item was posted: the same as Success
            /// </summary>
            [XmlIgnore]
            Posted = Success
        };

        /// <summary>
        /// Constructor
        /// </summary>
        public MemoPostJob()
        {
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~MemoPostJob()
        {
        }

        /// <summary>
        /// Id of the memo post job
        /// </summary>
        public Guid MemoPostId { get; set; }

        /// <summary>
        /// Id of the memo post provider
        /// </summary>
        public Guid ProviderId { get; set; }

        /// <summary>
        /// Id of the provider handling the memo post
        /// </summary>
        public Guid MemoPostJobId { get; set; }

        /// <summary>
        /// Schedule Id of a deposit
        /// </summary>
        public Guid ScheduleId { get; set; }

        /// <summary>
        /// Deposit Id
        /// </summary>
        public Guid DepositId { get; set; }

        /// <summary>
        /// Its first 8 characters become the SEQUENCE of the Horizon signon, and it is named in the
        /// memo post log line.
        /// </summary>
        public Guid ItemId { get; set; }

        /// <summary>
        /// Account to update or get data 
        /// </summary>
        public string Account { get; set; }

        /// <summary>
        /// Transaction code for memopost
        /// </summary>
        public string TranCode { get; set; }

        /// <summary>
        /// Sent as TRANAMT, and also the base for the available share: Amount times the configured
        /// percentage over 100.
        /// </summary>
        public decimal Amount { get; set; }

        /// <summary>
        /// Merchant Id from scheduled deposit
        /// </summary>
        public Guid MerchantId { get; set; }

        /// <summary>
        /// Merchant Name
        /// </summary>
        public string MerchantName { get; set; }

        /// <summary>
        /// Status of the memopost
        /// </summary>
        public MemoPostStatus Status { get; set; }

        /// <summary>
        /// Error code returned from the provider
        /// </summary>
        public string ErrorCode { get; set; }

        /// <summary>
        /// Inner error message returned from the provider
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Time Started
        /// </summary>
        public DateTime TimeStarted { get; set; }

        /// <summary>
        /// End time
        /// </summary>
        public DateTime TimeEnded { get; set; }

        /// <summary>
        /// Clone the object
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // Copies member by member. Each copied value is either a value type or an immutable
            // string, so the clone shares no mutable state with the source.
            return new MemoPostJob()
                {
                    Account = Account,
                    Amount = Amount,
                    DepositId = DepositId,
                    ErrorCode = ErrorCode,
                    ErrorMessage = ErrorMessage,
                    ItemId = ItemId,
                    MemoPostId = MemoPostId,
                    MemoPostJobId = MemoPostJobId,
                    MerchantId = MerchantId,
                    MerchantName = MerchantName,
                    ProviderId = ProviderId,
                    ScheduleId = ScheduleId,
                    Status = Status,
                    TimeEnded = TimeEnded,
                    TimeStarted = TimeStarted
                };
        }
    }

    /// <summary>
    /// Class to represent a value in the MemoPost log list
    /// </summary>
    [Serializable]
    public class MemoPostLogEntry : ICloneable
    {
        /// <summary>
        /// Construct the log entry with defaults
        /// </summary>		
        public MemoPostLogEntry()
        {
        }

        /// <summary>
        /// Construct the log entry from time, message and event log entry type
        /// </summary>		
        public MemoPostLogEntry(DateTime dt, string msg, EventLogEntryType et)
        {
            // Source is not a constructor argument and stays null unless set afterwards.
            Time = dt;
            Message = msg;
            EntryType = et;
        }

        /// <summary>
        /// Gets or sets the Log Entry's timestamp
        /// </summary>
        public DateTime Time { get; set; }

        /// <summary>
        /// Gets or sets the Log Entry's message
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Gets or sets the Log Entry's source
        /// </summary>
        public string Source { get; set; }

        /// <summary>
        /// Gets or sets the Memopost Message's type.
        /// </summary>
        public EventLogEntryType EntryType { get; set; }

        /// <summary>
        /// Clone the object
        /// </summary>
        /// <returns>cloned LogEntry</returns>
        public object Clone()
        {
            // Source is copied through the initializer because the constructor does not take it.
            return new MemoPostLogEntry(Time, Message, EntryType)
            {
                Source = Source,
            };
        }
    };
}
