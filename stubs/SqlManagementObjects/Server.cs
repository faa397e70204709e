// Stand-in for SQL Server Management Objects (Microsoft.SqlServer.Smo and ConnectionInfo): the served package
// needs Microsoft.Data.SqlClient and a parser package that is not served, while this code hands SMO a
// System.Data.SqlClient connection. Only the members Syrinex.Install calls: a script is split into its batches at
// GO lines and each batch runs as a command on the given connection.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Microsoft.SqlServer.Management.Common;

namespace Microsoft.SqlServer.Management.Common
{
    public class ServerConnection
    {
        private readonly SqlConnection _connection;

        public ServerConnection(SqlConnection sqlConnection)
        {
            _connection = sqlConnection;
        }

        /// <summary>
        /// Seconds each batch may run.
        /// </summary>
        public int StatementTimeout { get; set; } = 600;

        /// <summary>
        /// Runs each batch of the script and returns the rows the last batch affected.
        /// </summary>
        public int ExecuteNonQuery(string sqlCommand)
        {
            if (_connection.State != ConnectionState.Open) _connection.Open();
            int rows = 0;
            foreach (string batch in Batches(sqlCommand))
            {
                using (SqlCommand command = new SqlCommand(batch, _connection))
                {
                    command.CommandTimeout = StatementTimeout;
                    rows = command.ExecuteNonQuery();
                }
            }
            return rows;
        }

        internal static IEnumerable<string> Batches(string script)
        {
            foreach (string batch in Regex.Split(script, @"^\s*GO\s*(?:--.*)?$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
            {
                if (batch.Trim().Length > 0) yield return batch;
            }
        }
    }
}

namespace Microsoft.SqlServer.Management.Smo
{
    public class Server
    {
        public Server(ServerConnection serverConnection)
        {
            ConnectionContext = serverConnection;
        }

        public ServerConnection ConnectionContext { get; }
    }
}
