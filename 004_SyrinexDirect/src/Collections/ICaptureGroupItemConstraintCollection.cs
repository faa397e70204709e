/*
 * IDispatch-based COM interface exposing a count and an integer per type identifier string.
 */
using System;
using System.Runtime.InteropServices;

namespace Syrinex.Direct.Collections
{
    [Guid("6EADF534-BFE7-4f2d-96B6-3B0FA707094E")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ICaptureGroupItemConstraintCollection
    {
        int this[string typeId] { get; }
        int Count { get; }
    }
}
