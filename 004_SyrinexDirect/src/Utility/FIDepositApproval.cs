/*
 * Builds serializable approval-update records for a deposit, each carrying a target status, an
 * audit entry for the acting user and a last-modified stamp. Each static factory starts from the
 * constructor that stamps LastModified, then sets DepositId and Status and appends one FI-typed
 * audit entry whose Action copies that Status. The refer factory also adds one item-audit row per
 * rejected item. GetLastAuditForAction reads back the newest audit entry for a given status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Syrinex.Direct.Utility
{
    [Serializable]
    [XmlType(Namespace = DirectNamespace.DirectUtil)]
    [System.Diagnostics.DebuggerDisplay("DepositId = {DepositId}, Status = {Status}")]
    public class FIDepositApproval
    {
        public Guid DepositId { get; set; }

        public List<DepositApprovalAudit> Audit { get; set; }

        public DepositApprovalStatus Status { get; set; }

        public List<GenericPair<Guid, FIApprovalCodes>> Failures { get; set; }

        public UserAction LastModified { get; set; }

        public List<DepositItemsAudit> DepositItemsAudit { get; set; }

        /// <summary>
        /// Starts every list as non-null and empty with Status at Empty, so a fresh or
        /// XmlSerializer-created instance can be appended to at once.
        /// </summary>
        public FIDepositApproval()
        {
            Failures = new List<GenericPair<Guid, FIApprovalCodes>>();
            Status = DepositApprovalStatus.Empty;
            Audit = new List<DepositApprovalAudit>();
            DepositItemsAudit = new List<DepositItemsAudit>();
        }

        public FIDepositApproval(string lastModifiedBy) : this()
        {
            // The stamp uses local time, as do the audit entries the factories add.
            LastModified = new UserAction { User = lastModifiedBy, Time = DateTime.Now };
        }

        public DepositApprovalAudit GetLastAuditForAction(DepositApprovalStatus action)
        {
            // Sorts newest first, then takes the first entry whose Action matches, or null if none
            // does. For example, Approved entries at 10:00 and 11:00 return the 11:00 one. Since
            // the sort is stable, entries with equal times keep their insertion order.
            return Audit.OrderByDescending(a => a.Time).FirstOrDefault(a => a.Action == action);
        }

        public static FIDepositApproval CreateUpdateForApprove(string user, Guid depositId, string comments)
        {
            var data = new FIDepositApproval(user)
            {
                DepositId = depositId,
                Status = DepositApprovalStatus.Approved
            };

            // Action is read from data.Status, so it must come after the initializer that sets
            // Status. A change to the status above changes the audited action too.
            data.Audit.Add(new DepositApprovalAudit
            {
                User = user,
                Action = data.Status,
                Comments = comments,
                Time = DateTime.Now,
                Type = DepositApprovalAuditType.FI
            });

            return data;
        }

        public static FIDepositApproval CreateUpdateForSubmit(string user, Guid depositId, string comments)
        {
            var data = new FIDepositApproval(user)
            {
                DepositId = depositId,
                Status = DepositApprovalStatus.PendingApproval
            };

            data.Audit.Add(new DepositApprovalAudit
            {
                User = user,
                Action = data.Status,
                Comments = comments,
                Time = DateTime.Now,
                Type = DepositApprovalAuditType.FI
            });

            return data;
        }

        public static FIDepositApproval CreateUpdateForReject(string user, Guid depositId, string comments)
        {
            var data = new FIDepositApproval(user)
            {
                DepositId = depositId,
                Status = DepositApprovalStatus.Rejected
            };

            data.Audit.Add(new DepositApprovalAudit
            {
                User = user,
                Action = data.Status,
                Comments = comments,
                Time = DateTime.Now,
                Type = DepositApprovalAuditType.FI
            });

            return data;
        }

        public static FIDepositApproval CreateUpdateForRefer(string user, Guid depositId, string comments, List<FIDepositItem> rejectedItems)
        {
            var data = new FIDepositApproval(user)
            {
                DepositId = depositId,
                Status = DepositApprovalStatus.Referred
            };

            data.Audit.Add(new DepositApprovalAudit
            {
                User = user,
                Action = data.Status,
                Comments = comments,
                Time = DateTime.Now,
                Type = DepositApprovalAuditType.FI
            });

            // A null rejectedItems throws here. An empty list leaves DepositItemsAudit empty.
            foreach (var item in rejectedItems)
            {
                // Copies each item's ItemId and Comment under this deposit, with Action and Type
                // fixed at 1 and 2.
                data.DepositItemsAudit.Add(new DepositItemsAudit
                {
                    Action = 1,
                    Type = 2,
                    DepositId = depositId,
                    ItemId = item.ItemId,
                    Comments = item.Comment
                });
            }

            return data;
        }

        /// <summary>
        /// Only LastModified is set. DepositId stays Guid.Empty, Status stays Empty and no audit
        /// entry is added.
        /// </summary>
        public static FIDepositApproval WithLastModifyBy(string lastModifiedBy)
        {
            return new FIDepositApproval(lastModifiedBy);
        }
    }
}
