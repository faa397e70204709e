namespace Syrinex.Membership.Common.Request
{
    /// <summary>
    /// Base of the requests that select users by a user name, up to two profile property values
    /// and roles to leave out.
    /// </summary>
    public class BaseMultiProfilesRequest : BaseRequest
    {
        public BaseMultiProfilesRequest()
        {
        }

        public BaseMultiProfilesRequest(string userName, string profilePropertyName, string profilePropertyValue,
                                        string profilePropertyName2, string profilePropertyValue2, string[] excludeRoles, string providerName)
            : base(providerName)
        {
            UserName = userName;
            ProfilePropertyName = profilePropertyName;
            ProfilePropertyValue = profilePropertyValue;
            ProfilePropertyName2 = profilePropertyName2;
            ProfilePropertyValue2 = profilePropertyValue2;
            ExcludeRoles = excludeRoles;
        }

        public string UserName { get; set; }

        public string ProfilePropertyName { get; set; }

        public string ProfilePropertyValue { get; set; }

        public string ProfilePropertyName2 { get; set; }

        public string ProfilePropertyValue2 { get; set; }

        public string[] ExcludeRoles { get; set; }
    }
}
