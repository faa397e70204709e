namespace Syrinex.Direct.DepositGateway.Services.EmailNotifications
{
    /// <summary>
    /// The state of a queued email notification, stored by its number (0 while queued).
    /// </summary>
    public enum NotificationStatus
    {
        Pending,
        Success,
        Failed
    }

    public enum EmailRecipientType
    {
        To,
        Cc,
        Bcc
    }

    public delegate void NotificationProcessEvent(object sender, NotificationProcessEventArgs args);

    public delegate void CancellableNotificationProcessEvent(object sender, CancellableNotificationProcessEventArgs args);
}
