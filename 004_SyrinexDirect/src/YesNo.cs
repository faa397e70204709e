/*
 * Serializable yes or no choice, where Yes is 0 and so the default.
 */
using System;

namespace Syrinex.Direct
{
    [Serializable]
    public enum YesNo
    {
        Yes,
        No
    }
}
