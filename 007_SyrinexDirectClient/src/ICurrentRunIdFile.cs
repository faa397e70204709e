using System;

namespace Syrinex.Direct.Client
{
    /// <summary>
    /// Where the id of the run being captured is kept, so a restart can find it again.
    /// </summary>
    public interface ICurrentRunIdFile
    {
        void SetCurrentRun(Guid id);
    }
}
