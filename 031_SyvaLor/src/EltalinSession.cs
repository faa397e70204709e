/*
 * Opens and closes native sessions. OpenSession builds an Orbocar and opens it with the server,
 * port, user, password and version from ConnectionData. CloseSession closes the session and clears
 * the caller's reference.
 */
using System;

namespace SyvaLor
{
    public static class EltalinSession
    {
        public static IOrbocar OpenSession(ConnectionData connectionData)
        {
            var ocar = new Orbocar();
            var rc = ocar.Open(connectionData.Server, connectionData.Port, connectionData.User, connectionData.Pass, connectionData.Version);
            return ocar;
        }

        public static int CloseSession(ref IOrbocar ocar)
        {
            if (ocar == null)
            {
                throw new ArgumentNullException("ocar");
            }
            // Only an Orbocar can be closed here: any other IOrbocar makes the cast yield null,
            // and the Close call then throws NullReferenceException.
            var eltalinOcar = ocar as Orbocar;
            var rc = eltalinOcar.Close();
            // Clearing the caller's variable through ref keeps a closed session from being used
            // again by mistake.
            ocar = null;
            return rc;

        }

        public class ConnectionData
        {
            public string Server { get; set; }
            public string Port { get; set; }
            public string User { get; set; }
            public string Pass { get; set; }
            public string Version { get; set; }
        }
    }
}
