/*
 * Contract for objects that expose a readable and writable Guid Id.
 */
using System;

namespace Syrinex.Direct.Utility
{
    public interface IGuidContainer
    {
        Guid Id { get; set; }
    }
}
