/*
 * Non-generic IDictionary that also exposes a settable TimeSpan Duration.
 */
using System;
using System.Collections;

namespace Syrinex.Direct.Utility
{
    public interface ICacheDictionary : IDictionary
    {
        TimeSpan Duration
        {
            get;
            set;
        }
    }
}
