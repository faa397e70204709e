/*
 * Serializable notification categories, with Standard as the zero default.
 */
using System;

namespace Syrinex.Direct
{
    [Serializable]
    public enum NotificationType
    {
        Standard,
        Deadline,
        Rejected,
        Pending,
        ItemReject
    }
}
