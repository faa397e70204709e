// Stand-in for the capture engine server's user store (no file of this tree holds the server): one
// entry of Users.xml in the server's data folder.
using System.Collections.Generic;

namespace Syrinex.Direct.CaptureServer
{
    public class CaptureServerUser
    {
        public string Name { get; set; }
        public string Password { get; set; }
        public string Email { get; set; }
        public string Branch { get; set; }
        public bool Locked { get; set; }
        public List<string> Privileges { get; set; } = new List<string>();
    }
}
