/*
 * Public fields start as Guid.Empty or String.Empty, and the status starts at Pending until a
 * caller sets it.
 */
using System;

namespace Syrinex.Direct.Messaging
{
    public class GetAllMessagesArgs
    {
		public Guid BranchId = Guid.Empty;
		public Guid BranchGroupId = Guid.Empty;
		public Guid InstitutionId = Guid.Empty;		
		public string UserName = String.Empty;

        public MessageStatus Status = MessageStatus.Pending;  
    }
}
