/*
 * Holds the membership password and account settings as one serializable set of properties, each
 * backed by a field whose initializer supplies its default. No property validates or derives
 * anything: setters store the value as given and getters return it. When XmlSerializer rebuilds an
 * instance, the parameterless constructor runs first, so any element missing from the XML keeps
 * the default set here. The Serializable attribute also lets binary serialization copy the fields
 * directly.
 */
namespace Syrinex.Membership.Common
{
  using System.Web.Security;
  using System.Xml.Serialization;

  using System;

  /// <summary>
  /// Renaming a property or changing the XML namespace changes which elements existing XML binds
  /// to, and renaming a field changes what binary-serialized data maps to.
  /// </summary>
  [Serializable]
  [XmlType(Namespace = "http://schemas.vendor.example/security/membership")]
  public class MembershipProviderConfiguration
  {
    /// <summary>
    /// String fields start as empty strings rather than null, so a new instance returns "" for them
    /// unless a caller or deserializer sets null.
    /// </summary>
    private string _applicationName = string.Empty;
    /// <summary>
    /// Numeric defaults are 3 invalid attempts, 1 non-alphanumeric character, a minimum length of 6
    /// and an attempt window of 3; no unit for the window is fixed here.
    /// </summary>
    private int _maxInvalidPasswordAttempts = 3;
    private int _minRequiredNonAlphanumericCharacters = 1;
    private int _minRequiredPasswordLength = 6;
    private int _passwordAttemptWindow = 3;
    /// <summary>
    /// New instances use the Hashed password format.
    /// </summary>
    private MembershipPasswordFormat _passwordFormat = MembershipPasswordFormat.Hashed;
    private string _passwordStrengthRegularExpression = string.Empty;
    /// <summary>
    /// Bool fields without an initializer start false, and int fields without one start 0, so
    /// password history, expiry, reminder and the per-day change limit all default to 0.
    /// </summary>
    private bool _requiresQuestionAndAnswer;
    private bool _requiresUniqueEmail;
    private bool _enablePasswordRetrieval;
    private bool _enablePasswordReset;
    private int _passwordHistoryCount;
    private int _passwordExpirationInDays;
    private int _passwordExpirationReminderInDays;
    /// <summary>
    /// The only bool setting that defaults to true.
    /// </summary>
    private bool _onlyForceChangeOnExpiration = true;
    private bool _encryptTransmittedPasswords;
    private string _passwordRulesRegex = string.Empty;
    private string _passwordRulesString = string.Empty;
    private string _customPasswordRulesMessage = string.Empty;
    private string _dataAccessProvider = string.Empty;
    private int _passwordChangesByUserPerDay;

    public string ApplicationName
    {
      get { return _applicationName; }
      set { _applicationName = value; }
    }

    public int MaxInvalidPasswordAttempts
    {
      get { return _maxInvalidPasswordAttempts; }
      set { _maxInvalidPasswordAttempts = value; }
    }

    public int MinRequiredNonAlphanumericCharacters
    {
      get { return _minRequiredNonAlphanumericCharacters; }
      set { _minRequiredNonAlphanumericCharacters = value; }
    }

    public int MinRequiredPasswordLength
    {
      get { return _minRequiredPasswordLength; }
      set { _minRequiredPasswordLength = value; }
    }

    public int PasswordAttemptWindow
    {
      get { return _passwordAttemptWindow; }
      set { _passwordAttemptWindow = value; }
    }

    public MembershipPasswordFormat PasswordFormat
    {
      get { return _passwordFormat; }
      set { _passwordFormat = value; }
    }

    public string PasswordStrengthRegularExpression
    {
      get { return _passwordStrengthRegularExpression; }
      set { _passwordStrengthRegularExpression = value; }
    }

    public bool RequiresQuestionAndAnswer
    {
      get { return _requiresQuestionAndAnswer; }
      set { _requiresQuestionAndAnswer = value; }
    }

    public bool RequiresUniqueEmail
    {
      get { return _requiresUniqueEmail; }
      set { _requiresUniqueEmail = value; }
    }

    public bool EnablePasswordRetrieval
    {
      get { return _enablePasswordRetrieval; }
      set { _enablePasswordRetrieval = value; }
    }

    public bool EnablePasswordReset
    {
      get { return _enablePasswordReset; }
      set { _enablePasswordReset = value; }
    }

    public int PasswordHistoryCount
    {
      get { return _passwordHistoryCount; }
      set { _passwordHistoryCount = value; }
    }

    /// <summary>
    /// An auto-property with no backing field or initializer, so it defaults to 0 like the other
    /// uninitialized ints.
    /// </summary>
    public int PasswordHistoryDays { get; set; }

    public int PasswordExpirationInDays
    {
      get { return _passwordExpirationInDays; }
      set { _passwordExpirationInDays = value; }
    }

    public int PasswordExpirationReminderInDays
    {
      get { return _passwordExpirationReminderInDays; }
      set { _passwordExpirationReminderInDays = value; }
    }

    public bool OnlyForceChangeOnExpiration
    {
      get { return _onlyForceChangeOnExpiration; }
      set { _onlyForceChangeOnExpiration = value; }
    }

    public bool EncryptTransmittedPasswords
    {
      get { return _encryptTransmittedPasswords; }
      set { _encryptTransmittedPasswords = value; }
    }

    public string PasswordRulesRegex
    {
      get { return _passwordRulesRegex; }
      set { _passwordRulesRegex = value; }
    }

    public string PasswordRulesString
    {
      get { return _passwordRulesString; }
      set { _passwordRulesString = value; }
    }

    public string CustomPasswordRulesMessage
    {
      get { return _customPasswordRulesMessage; }
      set { _customPasswordRulesMessage = value; }
    }

    public string DataAccessProvider
    {
      get { return _dataAccessProvider; }
      set { _dataAccessProvider = value; }
    }

    public int PasswordChangesByUserPerDay
    {
      get { return _passwordChangesByUserPerDay; }
      set { _passwordChangesByUserPerDay = value; }
    }
  }
}
