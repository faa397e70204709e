/*
 * Answers privilege questions for the signed-in branch user by checking UserInfo.Privileges. When
 * that check fails for an approval privilege, CheckUserPrivilege opens the approval prompt through
 * ClientUI. It fills an audit message from the BranchManager's state and the optional item,
 * submits it, and grants the privilege only if the result is Approved. User must be set before the
 * user-based checks, which throw otherwise.
 */
using System;
using Syrinex.Direct.Security;
using Syrinex.Direct.Client;
using Syrinex.Direct;
using System.Security.Cryptography.X509Certificates;
using Syrinex.Direct.Utility;
using System.Xml.Serialization;
using System.Web.Services.Protocols;
using System.Web.Services;
using Syrinex.Direct.Gui;
using Syrinex.Direct.Messaging;
using System.ServiceModel;

namespace Syrinex.Direct.Branch
{
    public class BranchPrivilegeManager : IBranchPrivilegeManager
    {
        public BranchUser User { get; set; }
        public BranchManager Manager;

        public BranchPrivilegeManager(BranchUser user, BranchManager mgr)
        {
            User = user;
            Manager = mgr;
        }

        public bool CheckUserPrivilege(string privilege, CaptureItemBase item)
        {
            if (User == null) { throw new NullReferenceException("UserInfo cannot be null."); }
            // A privilege the user holds passes at once, with no prompt and no audit message.
            if (User.Info.Privileges.Contains(privilege))
            {
                return true;
            }
            else
            {
                if (BranchPrivilege.IsApprovalPrivilege(privilege))
                {
                    ApprovalAuditMessage apprMsg = ClientUI.PerformPrivilegeApproval(Manager,
                        Manager.SplashImage,
                        privilege,
                        BranchPrivilege.GetPrivilegeDescription(privilege));

                    // A message already marked Submitted is not sent again. Any other outcome,
                    // approved or not, is stamped with machine, origin, date, stage, user and item
                    // details and then submitted.
                    if (apprMsg.ApprovalStatus != ApprovalStatus.Submitted)
                    {
                        try
                        {
                            apprMsg.MachineName = Environment.MachineName;
                            apprMsg.Origin = Manager.OriginApplication;
                            apprMsg.Privilege = privilege;
                            apprMsg.ProcessingDate = Manager.ProcessingDate;
                            apprMsg.Stage = ProcessingStage.Branch;
                            apprMsg.UserName = this.User.Name;
                            if (item != null)
                            {
                                apprMsg.CaptureSequence = item.CaptureSequence.ToString();
                                apprMsg.ItemId = item.Id;
                                apprMsg.DepositId = item.ParentGroup.ParentRun.Id;
                            }
                            // Submission failures are logged and swallowed, so they never change
                            // the result returned below.
                            Manager.SubmitMessage(apprMsg);
                        }
                        catch (Exception ex)
                        {
                            Auditor.LogError(ex);
                        }
                    }

                    // Only Approved grants the privilege. A non-approval privilege the user lacks,
                    // such as GenerateReports, skips the prompt and returns false.
                    if (apprMsg != null && apprMsg.ApprovalStatus == ApprovalStatus.Approved) { return true; }
                }
                return false;
            }
        }

        public bool IsPrivilegeAvailableToUser(string privilege)
        {
            if (User == null) { throw new NullReferenceException("UserInfo cannot be null."); }
            // Also true for approval privileges the user lacks, since those can still be obtained
            // through approval.
            return User.Info.Privileges.Contains(privilege) || BranchPrivilege.IsApprovalPrivilege(privilege);
        }

        public bool UserHasPrivilege(string privilege)
        {
            if (User == null) { throw new NullReferenceException("UserInfo cannot be null."); }
            return User.Info.Privileges.Contains(privilege);
        }

        public bool IsUserBranchUser(UserInfo userInfo)
        {
            // Does not use User: it inspects the UserInfo passed in and stops at the first branch
            // client privilege it finds.
            foreach (string s in userInfo.Privileges)
            {
                if (BranchPrivilege.IsBranchClientPrivilege(s))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
