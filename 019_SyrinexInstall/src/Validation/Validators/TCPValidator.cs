/*
 * Checks that a TCP connection can be opened to an IPv4 address and port, then disconnects.
 * Success returns true. Every failure throws an Exception with a tab-indented message, which
 * includes the socket error code for a SocketException.
 */
using System;
using System.Net.Sockets;
using System.Net;

namespace Syrinex.Install.Validation.Validators
{
    internal class TCPValidator
    {
        #region Internal Methods

        internal static bool ValidateTCPConnection(string ipAddress, int port)
        {
            try
            {
                //Verify that the port was specified
                if (port <= 0)
                {
                    throw new Exception("Port was not specified");
                }

                //Verify that the ip address was specified
                if (String.IsNullOrEmpty(ipAddress))
                {
                    throw new Exception("Server IP Address was not specified");
                }

                //Initialize Socket object
                Socket soc = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                // IPAddress.Parse needs a literal address, so a host name throws FormatException
                // and is reported through the general catch.
                IPEndPoint iep = new IPEndPoint(IPAddress.Parse(ipAddress), port);

                //Connect Socket
                soc.Connect(iep);

                //Disconnect and close Socket.
                soc.Disconnect(true);
                soc.Close();
            }
            catch (SocketException exc)
            {
                throw new Exception(string.Format("\tError Type: {0}\r\n\tError Code: {1}\r\n\tError Description: {2}", exc.GetType(), exc.ErrorCode.ToString(), exc.Message));
            }
            catch (Exception exc)
            {
                throw new Exception(string.Format("\tError Type: {0}\r\n\tError Description: {1}", exc.GetType(), exc.Message));
            }

            return true;
        }

        #endregion
    }
}
