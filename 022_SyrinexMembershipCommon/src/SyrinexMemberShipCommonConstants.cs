namespace Syrinex.Membership.Common
{
    /// <summary>
    /// XML namespaces of the membership and profile request types.
    /// </summary>
    public static class SyrinexMemberShipCommonConstants
    {
        public const string XSDMembershipRequestMemberShipNamespace = "http://schemas.vendor.example/security/membership/request/membership";
        public const string XSDMembershipRequestProfileNamespace = "http://schemas.vendor.example/security/membership/request/profile";
    }
}
