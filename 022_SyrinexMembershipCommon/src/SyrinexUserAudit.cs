/*
 * Records one audit entry of a user's authentication activity: whether the password was valid,
 * when it happened, whether it was single sign-on, and from which IP address. The XmlType
 * attribute puts it in the same XML namespace as the provider configuration. Each overloaded
 * constructor forwards down a chain to the six-argument one, filling in whatever it omits with
 * defaults.
 */
namespace Syrinex.Membership.Common
{
  using System;
  using System.Xml.Serialization;

  [XmlType(Namespace = "http://schemas.vendor.example/security/membership")]
  public class SyrinexUserAudit
  {
    public string UserName { get; set; }

    public bool ValidPwd { get; set; }

    public DateTime ActivityDate { get; set; }

    public int AuditEntryId { get; set; }

    public bool IsSSOLogin { get; set; }

    public string IPAddress { get; set; }

    /// <summary>
    /// Leaves every property at its type default; XmlSerializer needs a parameterless constructor
    /// to rebuild instances.
    /// </summary>
    public SyrinexUserAudit() { }

    /// <summary>
    /// Example: (name, true, now) moves to the four-argument overload with isSSOLogin false, then
    /// to the five-argument one with a null IP, then to the six-argument one with AuditEntryId 0.
    /// </summary>
    public SyrinexUserAudit(string userName, bool validPwd, DateTime activityDate) : this(userName, validPwd, activityDate, false) { }

    public SyrinexUserAudit(string userName, bool validPwd, DateTime activityDate, bool isSSOLogin) : this(userName, validPwd, activityDate, isSSOLogin, null) { }

    public SyrinexUserAudit(string userName, bool validPwd, DateTime activityDate, bool isSSOLogin, string ipAddress) : this(userName, validPwd, activityDate, 0, isSSOLogin, ipAddress) { }

    public SyrinexUserAudit(string userName, bool validPwd, DateTime activityDate, int auditEntryId) : this(userName, validPwd, activityDate, auditEntryId, false) { }

    public SyrinexUserAudit(string userName, bool validPwd, DateTime activityDate, int auditEntryId, bool isSSOLogin) : this(userName, validPwd, activityDate, auditEntryId, isSSOLogin, null) { }

    /// <summary>
    /// The only constructor that assigns properties; omitted arguments arrive here as AuditEntryId
    /// 0, IsSSOLogin false and IPAddress null.
    /// </summary>
    public SyrinexUserAudit(string userName, bool validPwd, DateTime activityDate, int auditEntryId, bool isSSOLogin, string ipAddress)
    {
      AuditEntryId = auditEntryId;
      UserName = userName;
      ValidPwd = validPwd;
      ActivityDate = activityDate;
      IsSSOLogin = isSSOLogin;
      IPAddress = ipAddress;
    }
  }
}
