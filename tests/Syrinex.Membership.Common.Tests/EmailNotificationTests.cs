/*
 * Checks that DefaultEmailNotificationProvider.GetDBCommand turns a parameter list into a
 * stored-procedure command for the password-expiration alert. The command must hold the very
 * SqlParameter object passed in and have no connection set, so the test never needs a database.
 */
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using Syrinex.Membership.Common.Email;
using Xunit;

namespace Syrinex.Membership.Common.Tests
{
    public class EmailNotificationTests
    {
        [Fact]
        public void DefaultProviderBuildsThePasswordExpirationAlertCommand()
        {
            var days = new SqlParameter("@DaysToExpiration", SqlDbType.Int) { Value = 7 };

            SqlCommand command = new DefaultEmailNotificationProvider().GetDBCommand(new List<SqlParameter> { days });

            Assert.Equal("GetUsersDefaultDataForPasswordExpirationAlert", command.CommandText);
            Assert.Equal(CommandType.StoredProcedure, command.CommandType);
            Assert.Same(days, Assert.Single(command.Parameters.Cast<SqlParameter>()));
            Assert.Null(command.Connection);
        }
    }
}
