namespace Syrinex.Membership.Common
{
  using System.Collections.Generic;
  using System.Xml.Serialization;

  // Do not send this data out - internal only
  internal class EnhancedMembershipProviderConfiguration
  {
    /// <summary>
    /// Null until assigned, because nothing here creates the dictionary.
    /// </summary>
    public Dictionary<string, string> AdditionalProperties { get; set; }
  }
}
