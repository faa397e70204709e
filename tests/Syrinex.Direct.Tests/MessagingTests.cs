/*
 * Runs the message engine against an in-memory store. It checks one rescan conversation from
 * request to completion, and then which conversation type the factory builds for each kind of
 * opening message. MemoryEngine only stores and looks up, while the inherited TransmitMessage
 * accepts or rejects each message and changes the request's stage and status. Every
 * GetConversation call rebuilds the conversation from the stored transmissions, so it shows the
 * state after the latest message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Syrinex.Direct;
using Syrinex.Direct.Messaging;
using Xunit;

namespace Syrinex.Direct.Tests
{
    public class MessagingTests
    {
        /// <summary>A message store in memory, as the capture server and gateway keep theirs in a database.</summary>
        private class MemoryEngine : MessageEngine
        {
            /// <summary>
            /// AddMessageCore appends to this list and always reports success, so the list holds
            /// transmissions in the order they arrived.
            /// </summary>
            public readonly List<MessageTransmission> Stored = new List<MessageTransmission>();
            public override bool AddMessageCore(MessageTransmission transmission) { Stored.Add(transmission); return true; }
            /// <summary>
            /// Nothing is stored on update. The stored transmissions point to the same message
            /// objects the test holds, so changes to the request show up through them.
            /// </summary>
            public override bool UpdateMessage(Message message) { return true; }
            public override MessageTransmission GetMessage(Guid messageId) { return Stored.FirstOrDefault(t => t.Content.Id == messageId); }
            public override MessageConversation GetConversation(Guid conversationId)
            {
                // The factory returns a list, and FirstOrDefault takes the one conversation for
                // this id, or null when nothing is stored under it.
                return MessageConversationFactory.FromArray(Stored.Where(t => t.Content.ConversationId == conversationId).ToArray()).FirstOrDefault();
            }
        }

        [Fact]
        public void RescanConversationRunsFromRequestToCompletion()
        {
            var engine = new MemoryEngine();
            var request = new RescanRequest { ConversationId = Guid.NewGuid(), BranchId = Guid.NewGuid(), Instructions = "Rescan the back", Stage = ProcessingStage.Client };
            Assert.Equal(MessageSubmissionStatus.Sucess, engine.TransmitMessage(new MessageTransmission(request)));
            // Sending the same request a second time fails and leaves its stage at Client.
            Assert.Equal(MessageSubmissionStatus.Failed, engine.TransmitMessage(new MessageTransmission(request)));
            Assert.Equal(ProcessingStage.Client, request.Stage);

            // After this update succeeds, the request is at Engine and the update has taken the
            // request's BranchId. An update that names an unknown message id fails.
            var toEngine = new StageUpdateMessage(request.Id, ProcessingStage.Engine, ProcessingStage.Client);
            Assert.Equal(MessageSubmissionStatus.Sucess, engine.TransmitMessage(new MessageTransmission(toEngine)));
            Assert.Equal(ProcessingStage.Engine, request.Stage);
            Assert.Equal(request.BranchId, toEngine.BranchId);
            Assert.Equal(MessageSubmissionStatus.Failed, engine.TransmitMessage(new MessageTransmission(new StageUpdateMessage(Guid.NewGuid(), ProcessingStage.Engine, ProcessingStage.Client))));
            var conversation = Assert.IsType<RescanConversation>(engine.GetConversation(request.ConversationId));
            Assert.Same(toEngine, conversation.Engine);
            // The same Client-to-Engine move, sent once the request is already at Engine and
            // carrying the conversation id, is rejected with both the Failed and Invalid flags
            // set.
            Assert.Equal(MessageSubmissionStatus.Failed | MessageSubmissionStatus.Invalid,
                engine.TransmitMessage(new MessageTransmission(new StageUpdateMessage(request.Id, ProcessingStage.Engine, ProcessingStage.Client) { ConversationId = request.ConversationId })));

            // Completing with a null run still marks the request Completed. The rebuilt
            // conversation reports itself complete and takes the generic type closed over the
            // completion message.
            RescanRequestCompleteMessage complete = RescanRequestCompleteMessage.NewMessage(request, (CaptureRun)null, "bob");
            Assert.Equal(MessageSubmissionStatus.Sucess, engine.TransmitMessage(new MessageTransmission(complete)));
            Assert.Equal(MessageStatus.Completed, request.Status);
            Assert.True(engine.GetConversation(request.ConversationId).IsComplete());
            Assert.IsType<RescanConversation<RescanRequestCompleteMessage>>(engine.GetConversation(request.ConversationId));

            // A reject that arrives after completion is refused with Failed and Invalid.
            Assert.Equal(MessageSubmissionStatus.Failed | MessageSubmissionStatus.Invalid,
                engine.TransmitMessage(new MessageTransmission(RescanRequestRejectMessage.NewMessage(request, "late", "bob"))));
        }

        [Fact]
        public void ConversationsTakeTheTypeOfTheirRequest()
        {
            // Each message gets its own conversation id, so the factory builds three
            // conversations. The two request types map to their own conversation types, and the
            // one started by a stage update has no Originator, so it is found through its first
            // message.
            var image = new ImageRetransmitRequest { ConversationId = Guid.NewGuid() };
            var run = new RunRetransmitRequest { ConversationId = Guid.NewGuid() };
            var other = new StageUpdateMessage(Guid.NewGuid(), ProcessingStage.Engine, ProcessingStage.Client) { ConversationId = Guid.NewGuid() };
            List<MessageConversation> conversations = MessageConversationFactory.FromArray(new Message[] { image, run, other }.Select(m => new MessageTransmission(m)).ToArray());
            Assert.IsType<ImageRetransmitConversation>(conversations.Single(c => c.Originator == image));
            Assert.IsType<RunRetransmitConversation>(conversations.Single(c => c.Originator == run));
            Assert.Null(conversations.Single(c => c.Messages[0].Content == other).Originator);
        }
    }
}
