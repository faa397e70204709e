using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Syrinex.Direct.Utility
{
    /// <summary>
    /// Class to store approval checkout token.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = DirectNamespace.DirectUtil)]
    [DebuggerDisplay("UserName = {UserName}, Expiration = {Expiration}, DepositId = {DepositId}, LastModifiedKey = {LastModifiedKey}")]
    public class ApprovalCheckoutToken
    {
        /// <summary>
        /// Gets or sets the user name.
        /// </summary>
        public string UserName { get; set; }

        ///<summary>
        /// Gets or sets the time when the user checkout the deposit.
        ///</summary>
        public DateTime CheckoutTime { get; set; }

        /// <summary>
        /// Gets or sets the checkout expiration time.
        /// </summary>
        public DateTime Expiration { get; set; }
        
        /// <summary>
        /// Gets or sets the LastModifiedKey as of approval checkout.
        /// </summary>
        public Guid LastModifiedKey { get; set; }

        /// <summary>
        /// Gets or sets the applied DepositId.
        /// </summary>
        public Guid DepositId { get; set; }
        /// <summary>
        /// RejectedItems has no default, so it is null on a new token unless set; only DbNull
        /// starts with an empty list.
        /// </summary>
        public List<FIDepositItem> RejectedItems { get; set; }

        /// <summary>
        /// Gets a value indicating if the deposit approval checkout is expired.
        /// </summary>
        /// <returns>True if approval is expired</returns>
        public bool IsExpired()
        {
            // The comparison is strict and uses local time, so a token whose Expiration equals the
            // current instant still counts as live.
            if (DateTime.Now > Expiration)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Gets a value indicating if the deposit approval is checked out or not.
        /// </summary>
        /// <returns>True if is checked out.</returns>
        public bool IsCheckedOut()
        {
            // A token held by an empty or null user never counts as checked out, even when its
            // Expiration lies in the future.
            return (!IsExpired() && !string.IsNullOrEmpty(UserName)) ? true : false;
        }


        /// <summary>
        /// Null'ed ApprovalCheckoutToken
        /// </summary>
        public static ApprovalCheckoutToken DbNull { get; private set; }

        /// <summary>
        /// DbNull is built once per AppDomain and shared, so changing its properties changes it for
        /// every caller.
        /// </summary>
        static ApprovalCheckoutToken()
        {
            // SqlDateTime.MinValue is used rather than DateTime.MinValue because SQL Server
            // datetime cannot store dates earlier than it; this makes IsExpired true and
            // IsCheckedOut false.
            DbNull = new ApprovalCheckoutToken()
                                       {
                                           Expiration = (DateTime)SqlDateTime.MinValue,
                                           CheckoutTime = (DateTime)SqlDateTime.MinValue,
                                           UserName = "",
                                           LastModifiedKey = Guid.Empty,
                                           DepositId = Guid.Empty,
                                           RejectedItems = new List<FIDepositItem>()
                                       };        
        }
    }
}
