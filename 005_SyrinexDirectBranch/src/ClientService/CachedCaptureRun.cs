/*
 * Pairs a capture run with the path it came from, plus a Handled flag that starts out false.
 */
using Syrinex.Direct;

namespace Syrinex.Direct.Branch.ClientService
{
    public class CachedCaptureRun
    {
        public CachedCaptureRun(CaptureRun run, string pathToRun)
        {
            this.Run = run;
            this.PathToRun = pathToRun;
        }

        public bool Handled;
        public CaptureRun Run { get; set; }
        public string PathToRun { get; set; }
    }
}
