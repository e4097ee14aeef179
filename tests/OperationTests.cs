/*
 * Runs OnOperationRequest on an operation built on each generic base and checks the reply, what
 * reaches the sender recorded in Sent, and the counters. The cases are a valid request, an invalid
 * one, a handler throwing OperationException with or without a code, and a handler throwing any
 * other exception. Create picks the base from the theory's flag, Greet is the usual handler, and
 * Request fills a TestRequest through Init as a dispatcher would.
 */
using System;
using System.Collections.Generic;
using Obravel.Protocol.CustomOperations;
using Obravel.Protocol.DataTransferObjects;
using Xunit;

namespace Obravel.Protocol.Tests
{
    /// <summary>Each test runs on both generic bases: false = the five-parameter base, true = the six-parameter base.</summary>
    public class OperationTests : ServerTestBase
    {
        /// <summary>
        /// Its id 42 must come back as the first item of what was sent.
        /// </summary>
        private static readonly TestPeer Peer = new TestPeer { Id = 42 };

        /// <summary>
        /// Both bases take the same handler delegate type, so one handler can test either base.
        /// </summary>
        private static BaseOperation Create(bool sixParameters, OperationRequestHandler<TestRequest, TestResponse, TestResponse> handler)
        {
            if (sixParameters)
                return new RpcOperation { OnRequestHandler = handler };
            return new JoinOperation { OnRequestHandler = handler };
        }

        /// <summary>
        /// It sets changed as well, so the tests can check the sender's third argument.
        /// </summary>
        private static TestResponse Greet(TestRequest request, IPeer peer, out TestResponse changed)
        {
            changed = new TestResponse { Greeting = "changed" };
            return new TestResponse { Greeting = "hi " + request.Name + " x" + request.Count };
        }

        private static TestRequest Request(Dictionary<byte, object> parameters)
        {
            var request = new TestRequest();
            request.Init(parameters);
            return request;
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ValidRequest_RepliesWithHandlerResponse_ToPeer(bool sixParameters)
        {
            var operation = Create(sixParameters, Greet);

            // Keys 1 and 2 fill Name and Count, so Greet returns the greeting "hi bob x3".
            var reply = operation.OnOperationRequest(Request(new Dictionary<byte, object> { { 1, "bob" }, { 2, 3 } }), Peer);

            // A successful reply has ReturnCode 0, the operation's own code, and the handler's
            // greeting under key 1.
            Assert.Equal(0, reply.ReturnCode);
            Assert.Equal(operation.Code, reply.OperationCode);
            Assert.Equal("hi bob x3", reply.Parameters[1]);
            // Exactly one send: this peer's id, the same reply object and the changed contract.
            var sent = Assert.Single(Sent);
            Assert.Equal(Peer.Id, sent.Item1);
            Assert.Same(reply, sent.Item2);
            Assert.Equal(new TestResponse { Greeting = "changed" }, sent.Item3);
        }

        [Theory]
        [InlineData(false, "Join")]
        [InlineData(true, "Rpc")]
        public void Counters_AreNamedByCode_AndMoveWhenHandled(bool sixParameters, string codeName)
        {
            var operation = Create(sixParameters, Greet);
            // Names are built as "Operation" + code name + suffix, e.g.
            // "OperationJoinCountPerSec".
            Assert.Equal("Operation" + codeName + "CountPerSec", operation.CountPerSecCounter.Name);
            Assert.Equal("Operation" + codeName + "TimeAvg", operation.TimeAvgCounter.Name);

            operation.OnOperationRequest(Request(new Dictionary<byte, object> { { 1, "bob" } }), Peer);

            // A single handled request must lift both counters above zero.
            Assert.True(operation.CountPerSecCounter.ReadValue() > 0);
            Assert.True(operation.TimeAvgCounter.ReadValue() > 0);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void InvalidRequest_RepliesMinusOne_AndSendsNothing(bool sixParameters)
        {
            var operation = Create(sixParameters, Greet);

            // A new TestRequest has a null Name, so IsValid is false.
            var reply = operation.OnOperationRequest(new TestRequest(), Peer);

            Assert.Equal(-1, reply.ReturnCode);
            Assert.Equal("Name is empty", reply.DebugMessage);
            // An invalid request sends nothing and leaves the time counter at zero.
            Assert.Empty(Sent);
            Assert.Equal(0, operation.TimeAvgCounter.ReadValue());
        }

        [Theory]
        [InlineData(false, (short)5)]
        [InlineData(true, (short)5)]
        [InlineData(false, null)]
        [InlineData(true, null)]
        public void OperationException_RepliesItsCodeOrErrorCode_OverPartialResponse(bool sixParameters, short? code)
        {
            // The handler throws with a partial response and, by case, code 5 or no code.
            var operation = Create(sixParameters, (TestRequest request, IPeer peer, out TestResponse changed) =>
                throw new OperationException("busy", code, new TestResponse { Greeting = "partial" }));

            var reply = operation.OnOperationRequest(new TestRequest { Name = "bob" }, Peer);

            // Without a code the reply uses ErrorCodeType, TestErrorCode.Failed = 100; the partial
            // response's greeting still fills key 1, and the reply is sent once.
            Assert.Equal(code ?? (short)TestErrorCode.Failed, reply.ReturnCode);
            Assert.Equal("partial", reply.Parameters[1]);
            Assert.Contains("busy", reply.DebugMessage);
            Assert.Single(Sent);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void OtherException_RepliesErrorCode(bool sixParameters)
        {
            // Any other exception falls back to ErrorCodeType too.
            var operation = Create(sixParameters, (TestRequest request, IPeer peer, out TestResponse changed) =>
                throw new InvalidOperationException("boom"));

            var reply = operation.OnOperationRequest(new TestRequest { Name = "bob" }, Peer);

            Assert.Equal((short)TestErrorCode.Failed, reply.ReturnCode);
            Assert.Contains("boom", reply.DebugMessage);
            // With no partial response the reply has no parameters at all, yet it is still sent.
            Assert.Null(reply.Parameters);
            Assert.Single(Sent);
        }
    }
}
