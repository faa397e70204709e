namespace Syrinex.Direct.DepositGateway.Services.EmailNotifications.Configuration
{
    /// <summary>
    /// Provides a message attachment object
    /// </summary>
    public class Attachment
    {
        /// <summary>
        /// Gets or sets Attachment path
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// Gets or sets attachment file size
        /// </summary>
        public long Size { get; set; }

        /// <summary>
        /// Gets or sets grouping information
        /// </summary>
        public int GroupId { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public Attachment()
        {
            // Zero means not yet grouped; UpdateAttachmentsGroupId numbers groups from 1.
            GroupId = 0;
        }
    }
}
