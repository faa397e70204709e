/*
 * Lists the transport and security combinations a service connection can use.
 */
using System.Configuration;

namespace Syrinex.Direct.Configuration
{
    public enum ServiceConnectionType
    {
        TcpTransport,
        WSHttpNone,
        WSHttpMessage,
		BasicHttpNone,
        BasicHttpTransportCredentialOnly,
        Asmx,
        Https,
        HttpsAndHttp
    }
}
