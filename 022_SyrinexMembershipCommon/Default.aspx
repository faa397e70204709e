<%@ Page Language="C#" %>
<%@ Import Namespace="System.Web.Profile" %>
<%@ Import Namespace="System.Web.Security" %>
<%@ Import Namespace="Syrinex.Membership.Common" %>
<script runat="server">
    // Calls the providers registered in web.config: the password rules and a generated password of the
    // membership provider, a new user from the form, and the role and profile providers in use.
    private string Created()
    {
        if (!IsPostBack)
            return string.Empty;
        try
        {
            MembershipCreateStatus status;
            System.Web.Security.Membership.CreateUser(Request.Form["user"], Request.Form["password"], Request.Form["email"], null, null, true, out status);
            return "Create user: " + status;
        }
        catch (Exception e)
        {
            return "Create user: " + e.GetType().Name + ": " + e.Message;
        }
    }
</script>
<html>
<head><title>Syrinex membership</title></head>
<body>
<% var provider = (EnhancedSyrinexSqlMembershipProvider)System.Web.Security.Membership.Provider; %>
<h1>Syrinex membership</h1>
<p>Membership provider: <%= HttpUtility.HtmlEncode(provider.Name) %>; role provider: <%= HttpUtility.HtmlEncode(Roles.Provider.Name) %>;
   profile provider: <%= HttpUtility.HtmlEncode(ProfileManager.Provider.Name) %></p>
<pre><%= HttpUtility.HtmlEncode(provider.PasswordRulesString(Request.Form["user"] ?? string.Empty)) %></pre>
<p>Generated password: <%= HttpUtility.HtmlEncode(provider.GeneratePassword(Request.Form["user"] ?? string.Empty)) %></p>
<form method="post" runat="server">
  User <input name="user" /> Password <input name="password" type="password" /> E-mail <input name="email" />
  <input type="submit" value="Create user" />
</form>
<p><%= HttpUtility.HtmlEncode(Created()) %></p>
</body>
</html>
