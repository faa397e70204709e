using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Xml.Serialization;


namespace Syrinex.Direct.Utility
{
    /// <summary>
    /// Holds details of the Financial Institution's approval (or otherwise) of a deposit.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = DirectNamespace.DirectUtil)]
    [DebuggerDisplay("DepositId = {DepositId}, Status = {Status}")]
    public class AtmFIDepositApproval
    {
        /// <summary>
        /// A simple constructor for default deserialization.
        /// </summary>
        public AtmFIDepositApproval()
        {
            // The collections are created here so the factory methods and callers can add to
            // Audit, Failures and DepositItemsAudit without a null check; XML deserialization
            // replaces or fills them afterwards.
            Failures = new List<GenericPair<Guid, AtmFIApprovalCodes>>();
            Status = DepositApprovalStatus.Empty;
            Audit = new List<DepositApprovalAudit>();
            DepositItemsAudit = new List<DepositItemsAudit>();
        }

        /// <summary>
        /// Convenience constructor that sets the last modified by user string when
        /// an instance is deserialized.
        /// </summary>
        /// <param name="lastModifiedBy">The name of the user that last modified and saved the approval record.</param>
        public AtmFIDepositApproval(string lastModifiedBy)
            : this()
        {
            // The time is local machine time, not UTC, so it only compares cleanly with other
            // DateTime.Now stamps such as the audit entries below.
            LastModified = new UserAction { User = lastModifiedBy, Time = DateTime.Now };
        }

        ///<summary>
        /// Gets or sets the unique DepositId that associates each approval with a deposit.
        /// </summary>
        public Guid DepositId { get; set; }

        /// <summary>
        /// Gets or sets the current audit history of the approval status for the deposit.
        /// </summary>
        public List<DepositApprovalAudit> Audit { get; set; }

        /// <summary>
        /// Gets or sets the financial institution user's analysis of the deposit.
        /// </summary>
        public DepositApprovalStatus Status { get; set; }

        /// <summary>
        /// Gets or sets the list of failures and id of item that failed subsequent analysis
        /// </summary>
        public List<GenericPair<Guid, AtmFIApprovalCodes>> Failures { get; set; }

        /// <summary>
        /// Gets or sets the details identifying the financial institution user that last modified the approval record.
        /// </summary>
        public UserAction LastModified { get; set; }

        /// <summary>
        /// Gets or sets the list to audit the item deleted by the financial institution user.
        /// </summary>
        public List<DepositItemsAudit> DepositItemsAudit { get; set; }

        /// <summary>
        /// Gets the last approval audit for a specific action (or after a specified first approval audit)
        /// e.g. Approved.
        /// </summary>
        /// <param name="action">The status action of the audit.</param>
        /// <returns>The last matching approval audit instance.</returns>
        public DepositApprovalAudit GetLastAuditForAction(DepositApprovalStatus action)
        {
            // Newest first, then the first match, so this returns the latest audit for the action;
            // it returns null when no audit has that action, including when Audit is empty.
            return Audit.OrderByDescending(a => a.Time).FirstOrDefault(a => a.Action == action);
        }

        /// <summary>
        /// Creates an approve of the specified deposit.
        /// </summary>
        /// <param name="user">The user that is approving the deposit.</param>
        /// <param name="depositId">The unique id of the deposit being approved.</param>
        /// <param name="comments">The user's comments.</param>
        /// <returns>The approval record.</returns>
        public static AtmFIDepositApproval CreateUpdateForApprove(string user, Guid depositId, string comments)
        {
            // Each factory builds a fresh record with a single audit entry whose Action equals
            // Status; the record describes one change and does not hold the deposit's earlier
            // history.
            var approval = new AtmFIDepositApproval(user)
                {
                    DepositId = depositId,
                    Status = DepositApprovalStatus.Approved
                };

            // The audit time is taken separately from LastModified.Time, so the two stamps can
            // differ by a few ticks.
            approval.Audit.Add(new DepositApprovalAudit
            {
                User = user,
                Action = approval.Status,
                Comments = comments,
                Time = DateTime.Now,
                Type = DepositApprovalAuditType.FI
            });

            return approval;
        }

        /// <summary>
        /// Creates a submit record of the specified deposit.
        /// </summary>
        /// <param name="user">The user that is submitting the deposit.</param>
        /// <param name="depositId">The unique id of the deposit being submitted.</param>
        /// <param name="comments">The user's comments.</param>
        /// <returns>The submit record.</returns>
        public static AtmFIDepositApproval CreateUpdateForSubmit(string user, Guid depositId, string comments)
        {
            // Submit sets PendingApproval rather than a separate submitted status.
            var approval = new AtmFIDepositApproval(user)
                {
                    DepositId = depositId,
                    Status = DepositApprovalStatus.PendingApproval
                };

            approval.Audit.Add(new DepositApprovalAudit
            {
                User = user,
                Action = approval.Status,
                Comments = comments,
                Time = DateTime.Now,
                Type = DepositApprovalAuditType.FI
            });

            return approval;
        }

        /// <summary>
        /// Creates a reject record for the specified deposit.
        /// </summary>
        /// <param name="user">The user that is rejecting the deposit.</param>
        /// <param name="depositId">The unique id of the deposit being rejected.</param>
        /// <param name="comments">The user's comments.</param>
        /// <returns>The reject record.</returns>
        public static AtmFIDepositApproval CreateUpdateForReject(string user, Guid depositId, string comments)
        {
            var approval = new AtmFIDepositApproval(user)
                {
                    DepositId = depositId,
                    Status = DepositApprovalStatus.Rejected
                };

            approval.Audit.Add(new DepositApprovalAudit
            {
                User = user,
                Action = approval.Status,
                Comments = comments,
                Time = DateTime.Now,
                Type = DepositApprovalAuditType.FI
            });

            return approval;
        }

        /// <summary>
        /// Creates a rereview record for the specified deposit.
        /// </summary>
        /// <param name="user">The user that is submitting the deposit for rereview</param>
        /// <param name="depositId">The unique id of the deposit being rereviewed.</param>
        /// <param name="comments">The user's comments.</param>
        /// <param name="rejectedItems">The items rejected by the user.</param>
        /// <returns>The rereview record.</returns>
        public static AtmFIDepositApproval CreateUpdateForRefer(string user, Guid depositId, string comments, List<FIDepositItem> rejectedItems)
        {
            // Refer is the only factory that also writes per-item audits, one for each rejected
            // item.
            var approval = new AtmFIDepositApproval(user)
            {
                DepositId = depositId,
                Status = DepositApprovalStatus.Referred
            };

            approval.Audit.Add(new DepositApprovalAudit
            {
                User = user,
                Action = approval.Status,
                Comments = comments,
                Time = DateTime.Now,
                Type = DepositApprovalAuditType.FI
            });

            // A null rejectedItems list throws here, after Status and the audit have been set; an
            // empty list adds no item audits.
            foreach (var item in rejectedItems)
            {
                // Action 1 and Type 2 are fixed codes that readers of DepositItemsAudit must
                // interpret the same way; these numbers are given without any other meaning in the
                // code.
                approval.DepositItemsAudit.Add(new DepositItemsAudit()
                {
                    Action = 1,
                    Type = 2,
                    DepositId = depositId,
                    ItemId = item.ItemId,
                    Comments = item.Comment
                });
            }

            return approval;
        }
        
        /// <summary>
        /// Creates a DepositApprovalAudit record using the specified user.
        /// </summary>
        /// <param name="lastModifiedBy">The user that modifed and saved the deposit approval.</param>
        /// <returns>The created record.</returns>
        public static AtmFIDepositApproval WithLastModifyBy(string lastModifiedBy)
        {
            // Status stays Empty and Audit stays empty, so this record carries only the user and
            // the time.
            var approval = new AtmFIDepositApproval(lastModifiedBy);
            return approval;
        }
    }
}
