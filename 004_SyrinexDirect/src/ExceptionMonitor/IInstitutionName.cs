/*
 * Contract for a readable and writable institution name string.
 */
using System;

namespace Syrinex.Direct.ExceptionMonitor
{
    public interface IInstitutionName
    {
        String Institution { get; set; }
        
    }
}
