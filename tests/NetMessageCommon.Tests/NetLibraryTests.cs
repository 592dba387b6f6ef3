/*
 * Exercises the message library at three levels: the register and frame codec with no sockets,
 * session bookkeeping on a bare NetContext, and full exchanges between a LoopbackServer and
 * LoopbackClient on loopback. Socket tests first wait for the client to be authed, because Send
 * needs a context and the server binds one only from the first TEST_ROUTER it gets. Replies are
 * read by polling client.Drain inside WaitFor and filtering by type, since heartbeats and other
 * traffic share the same receive queue. Being in the Network collection, these tests do not run in
 * parallel with each other.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ClientServerCommon;
using NetMessageCommon;
using ServerCommon;
using Xunit;

namespace NetMessageCommon.Tests
{
    [Collection("Network")]
    public class NetLibraryTests
    {
        /// <summary>
        /// Every message built here carries userId 7, which is not 1, so when one is used as an
        /// auth message it does not ask the server to resume a session.
        /// </summary>
        private static TestRouter Router(string content)
        {
            TestRouter router = new TestRouter();
            router.userName = "u";
            router.userId = 7;
            router.testContent = content;
            return router;
        }

        /// <summary>
        /// The text goes into messageForTech; the repair tests use it as a payload whose text tells
        /// which message was recorded.
        /// </summary>
        private static ServerExceptionNotify Numbered(string text)
        {
            ServerExceptionNotify notify = new ServerExceptionNotify();
            notify.messageForTech = text;
            return notify;
        }

        [Fact]
        public void MessageIsSerialisedAndReadBackThroughItsRegister()
        {
            TestMessageRegister register = TestMessageRegister.Create();
            TestRouter router = Router("hello");
            Assert.Equal(MessageType.TEST_ROUTER, register.getMessageType(router));
            // A value with no mapping is expected to give UNDEFINE rather than throw.
            Assert.Equal(MessageType.UNDEFINE, register.getMessageType("not a message"));

            NetMessage sent = new NetMessage(MessageType.TEST_ROUTER, router);
            // The content is first serialised into MessageContentBuff, and the second constructor
            // parses only those bytes, so the round trip really goes through the wire form.
            sent.SerializeToMessageContentBuff(register.ProbuffRegister);
            NetMessage read = new NetMessage(MessageType.TEST_ROUTER, sent.MessageContentBuff, register.ProbuffRegister);

            TestRouter back = (TestRouter)read.ProbuffObject;
            Assert.Equal("hello", back.testContent);
            Assert.Equal(7, back.userId);
        }

        [Fact]
        public void FramesSplitIntoChunksAreJoinedBackIntoMessages()
        {
            ProbuffRegister register = TestMessageRegister.Create().ProbuffRegister;
            // The third argument is the serial number, checked later as 3 on the first message
            // read back.
            NetMessage first = new NetMessage(MessageType.TEST_ROUTER, Router("one"), 3);
            first.SetSource(NetChannel.Public, 5);
            first.SetTarget(NetChannel.Watch, 99);
            List<NetMessage> batch = new List<NetMessage> { first, new NetMessage(MessageType.TEST_ROUTER, Router("two"), 4) };
            // Both messages go into one frame, the frame is doubled, and the result is fed in
            // 7-byte chunks so that frame and message boundaries fall inside chunks.
            byte[] frame = NetTools.encodeNetMessage2StreamSendPackage(batch, register).ToArray();
            byte[] twoFrames = frame.Concat(frame).ToArray();

            MemoryStream temp = null;
            List<NetMessage> received = new List<NetMessage>();
            for (int offset = 0; offset < twoFrames.Length; offset += 7)
            {
                byte[] chunk = twoFrames.Skip(offset).Take(7).ToArray();
                // temp is passed by ref so bytes left over from one chunk wait for the next; the
                // last chunk may be shorter than 7, which is why chunk.Length is passed as well.
                received.AddRange(NetTools.writeTempReceiveBuff(chunk, chunk.Length, ref temp, "test", register));
            }

            // Only the first message had SetTarget, so its Watch channel and mark 99 must survive
            // the split framing.
            Assert.Equal(new[] { "one", "two", "one", "two" }, received.Select(m => ((TestRouter)m.ProbuffObject).testContent));
            Assert.Equal(3, received[0].SerialNumber);
            Assert.Equal(NetChannel.Watch, received[0].TargetNetChannel);
            Assert.Equal(99, received[0].TargetNetContextMark);
        }

        [Fact]
        public void ClientAuthenticatesAndExchangesMessagesBothWays()
        {
            using (LoopbackServer server = new LoopbackServer())
            using (LoopbackClient client = new LoopbackClient("alice", server.Port))
            {
                // The handler is set after the server has started; it runs on the server's logic
                // thread and replies through the context the message came in on.
                server.OnMessage = (context, msg) => context.sendMessage(Router("echo " + msg.testContent));
                Assert.True(LoopbackClient.WaitFor(() => client.Authed));

                client.Send(Router("ping"));
                List<NetMessage> received = new List<NetMessage>();
                Assert.True(LoopbackClient.WaitFor(() =>
                {
                    received.AddRange(client.Drain().Where(m => m.MessageId == MessageType.TEST_ROUTER));
                    return received.Count > 0;
                }));
                Assert.Equal("echo ping", ((TestRouter)received[0].ProbuffObject).testContent);
                // Single also shows that the auth message was not added to Received.
                Assert.Equal("ping", server.Received.Single().testContent);
            }
        }

        [Fact]
        public void ConnectorDisconnectedBeforeItsFirstAttemptIsDropped()
        {
            // The service is never started, so Disconnect comes before any connection attempt and
            // must leave no context under the mark.
            SocketConnectorService service = new SocketConnectorService();
            service.AddConnect("queued", "127.0.0.1", 1, true, Router("auth"));
            service.Disconnect("queued");
            Assert.Null(service.GetNetContext("queued"));
        }

        [Fact]
        public void ServerStopClosesTheConnectionsItStillHolds()
        {
            // Not wrapped in using, so the test can dispose the server midway and then look at the
            // socket it had accepted; Single needs exactly one accepted connection.
            LoopbackServer server = new LoopbackServer();
            using (LoopbackClient client = new LoopbackClient("carol", server.Port))
            {
                Assert.True(LoopbackClient.WaitFor(() => client.Authed));
                SocketInfo accepted = server.Listen.SocketInfoManager.ClientSocketList.Single();
                server.Dispose();
                Assert.Null(accepted.socket);
            }
        }

        [Fact]
        public void ServerReplyLargerThanTheSocketBuffersArrivesWhole()
        {
            using (LoopbackServer server = new LoopbackServer())
            using (LoopbackClient client = new LoopbackClient("bob", server.Port))
            {
                // The 200,000-character reply has to come back whole, however it is split across
                // reads.
                string big = new string('x', 200000);
                server.OnMessage = (context, msg) => context.sendMessage(Router(big));
                Assert.True(LoopbackClient.WaitFor(() => client.Authed));
                client.Send(Router("give"));
                List<NetMessage> received = new List<NetMessage>();
                Assert.True(LoopbackClient.WaitFor(() =>
                {
                    received.AddRange(client.Drain().Where(m => m.MessageId == MessageType.TEST_ROUTER));
                    return received.Count > 0;
                }));
                Assert.Equal(big, ((TestRouter)received[0].ProbuffObject).testContent);
            }
        }

        [Fact]
        public void HeartBeatIsAnsweredWithItsFeedback()
        {
            using (LoopbackServer server = new LoopbackServer())
            using (LoopbackClient client = new LoopbackClient("carol", server.Port))
            {
                Assert.True(LoopbackClient.WaitFor(() => client.Authed));
                SocketInfo socketInfo = client.Context.SocketInfo;
                // Shortens the interval so the client sends a heartbeat during the wait, which the
                // server's Handle answers.
                socketInfo.SetHeartBeatIntervalTime(0.05);
                NetHeartBeatFeedback feedback = null;
                Assert.True(LoopbackClient.WaitFor(() =>
                {
                    // Each Drain empties the queue, so the ?? keeps a feedback found on an earlier
                    // poll when a later poll finds none.
                    feedback = client.Drain().Select(m => m.ProbuffObject).OfType<NetHeartBeatFeedback>().FirstOrDefault() ?? feedback;
                    return feedback != null;
                }));
                // StringToDateTime gives MinValue for text it cannot parse, so this checks that
                // the echoed stamp is a real time.
                Assert.NotEqual(DateTime.MinValue, TimeUtil.StringToDateTime(feedback.requestTimeStamp));
                Assert.Equal(SocketInfoStatus.Working, socketInfo.SocketInfoStatus);
            }
        }

        [Fact]
        public void RepairResendsLostMessagesBySerialNumberPastTheRingSize()
        {
            // The context has no socket; this checks only how RecordSendNetMessage numbers and
            // caches 250 messages.
            NetContext context = new TestServerNetContext("ring");
            for (int i = 0; i < 250; i++)
            {
                context.RecordSendNetMessage(new NetMessage(MessageType.SERVER_EXCEPTION_NOTIFY, Numbered("m" + i)));
            }
            // Serial s sits at index s - 1, so a peer that last got serial 240 is resent 241..250.
            Assert.Equal(250, context.LastSendSerialNumber);
            Assert.Equal(250, context.TempCachedSendMessage.Count);
            // Serial 241 sits at index 241 - 1 = 240.
            Assert.Equal(241, context.TempCachedSendMessage[240].SerialNumber);
            // Index 249 holds serial 250, the last record, whose text is "m249" because i starts
            // at 0.
            Assert.Equal("m249", ((ServerExceptionNotify)context.TempCachedSendMessage[249].ProbuffObject).messageForTech);
            // The slot for serial 101 is expected to be null while Count is still 250, so early
            // slots are emptied but the list keeps its length.
            Assert.Null(context.TempCachedSendMessage[100]);
        }

        [Fact]
        public void ReconnectResumesTheSessionAndResendsWhatWasLost()
        {
            using (LoopbackServer server = new LoopbackServer())
            using (LoopbackClient client = new LoopbackClient("dave", server.Port))
            {
                Assert.True(LoopbackClient.WaitFor(() => client.Authed));
                // TestServerNetContext takes the auth user name as its mark, so the server's
                // context is found under the client's mark.
                NetContext serverContext = server.Listen.NetContextManager.GetNetContext("dave");
                client.Send(Router("before"));
                Assert.True(LoopbackClient.WaitFor(() => server.Received.Count == 1));

                // Two messages numbered on the server but never put on the wire.
                serverContext.sendMessage(Numbered("sent"));
                // Draining "sent" here keeps it out of the later list, which must hold only the
                // two lost messages.
                Assert.True(LoopbackClient.WaitFor(() => client.Drain().Any(m => m.MessageId == MessageType.SERVER_EXCEPTION_NOTIFY)));
                serverContext.RecordSendNetMessage(new NetMessage(MessageType.SERVER_EXCEPTION_NOTIFY, Numbered("lost1")));
                serverContext.RecordSendNetMessage(new NetMessage(MessageType.SERVER_EXCEPTION_NOTIFY, Numbered("lost2")));
                // The next connection's first message sets userId 1, so the server's Bind is asked
                // to resume the session with this mark.
                client.Connector.SetFirstAuthNetMessage("dave", new TestRouter { userName = "dave", userId = 1, testContent = "resume" });
                // Failing the server's socket drops the link; the test then expects the connector
                // to reconnect with the resume message set above.
                serverContext.SocketInfo.SetFailed();

                List<string> received = new List<string>();
                Assert.True(LoopbackClient.WaitFor(() =>
                {
                    received.AddRange(client.Drain().Select(m => m.ProbuffObject).OfType<ServerExceptionNotify>().Select(r => r.messageForTech));
                    return received.Contains("lost2");
                }, 20000));
                // The exact list rules out duplicates and checks that lost1 comes before lost2.
                Assert.Equal(new[] { "lost1", "lost2" }, received);
                // Same shows that the resumed connection reused the existing context object rather
                // than a new one.
                Assert.Same(serverContext, server.Listen.NetContextManager.GetNetContext("dave"));
            }
        }

        [Fact]
        public void MessageStatisticsCountEachTypeWithinTheSecond()
        {
            NetMessageStatistics statistics = new NetMessageStatistics();
            for (int i = 0; i < 5; i++)
            {
                statistics.Record(MessageType.TEST_ROUTER);
            }
            statistics.Record(MessageType.NET_HEART_BEAT);
            Assert.Equal(5, statistics.CountInSecond(MessageType.TEST_ROUTER));
            MessageType over;
            // With a limit of 4, the five TEST_ROUTER records are over it and that type is
            // reported; the single heartbeat is not.
            Assert.True(statistics.HasOverReceiveFrequencyLimit(4, out over));
            Assert.Equal(MessageType.TEST_ROUTER, over);
            // Five records against a limit of 5 are not over it, so only a count above the limit
            // counts.
            Assert.False(statistics.HasOverReceiveFrequencyLimit(5, out over));
        }
    }
}
