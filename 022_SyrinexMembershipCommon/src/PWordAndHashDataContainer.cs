/*
 * Carries a user's legacy and current password hashes, salt and last-change time together.
 */
namespace Syrinex.Membership.Common
{
  public class PWordAndHashDataContainer
  {
    public string LegacyHash { get; set; }

    public string CurrentHash { get; set; }

    public string Salt { get; set; }

    public System.DateTime PWordChanged { get; set; }
  }
}
