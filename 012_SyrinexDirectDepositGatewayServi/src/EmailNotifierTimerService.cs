/*
 * Defines event argument types that carry a NotificationProviderBase to handlers, with a subclass
 * that adds a settable Cancelled flag.
 */
using System;
using System.Collections.Concurrent;
using System.Data.SqlClient;
using Syrinex.Direct.DepositGateway.Services.Clients;
using Syrinex.Direct.DepositGateway.Services.EmailNotifications;

public class NotificationProcessEventArgs : EventArgs
{
    public NotificationProviderBase providerBase;

    public NotificationProcessEventArgs(NotificationProviderBase providerBase)
    {
        this.providerBase = providerBase;
    }
}

public class CancellableNotificationProcessEventArgs : NotificationProcessEventArgs
{
    /// <summary>
    /// Defaults to false because neither constructor sets it, so only code that receives these args
    /// can change it.
    /// </summary>
    public bool Cancelled { get; set; }
    public CancellableNotificationProcessEventArgs(NotificationProviderBase providerBase) : base(providerBase)
    {
    }
}
