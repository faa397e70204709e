/*
 * A capture component carrying a text notice with a creator, a start and end date and a target
 * audience Guid.
 */
using Syrinex.EvvaDex;
using System;
using System.Xml.Serialization;

namespace Syrinex.Direct.Announcement
{
    public class Announcement: CaptureComponentBase
    {
        public Announcement()
        {
        }
        public String Subject { get; set; }
        public String Message { get; set; }
        public String CreatedBy { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public Guid Audience { get; set; }

        public override string ToString()
        {
            // Yields null when no subject has been set.
            return this.Subject;
        }
    }
}
