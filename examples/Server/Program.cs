// Example server: plays the game server application's part around Obravel.Protocol. The sender
// it sets on BaseOperation is a stand-in for the game server's network send: it only prints which
// peer id gets which reply.
using System;
using System.Collections.Generic;
using System.Linq;
using Obravel.ByteParser.DataTypes;
using Obravel.Protocol.CustomOperations;
using Obravel.Protocol.DataTransferObjects;
using Obravel.Protocol.Mapper;
using Obravel.Protocol.RequestAndResponse;
using Obravel.Protocol.Types;

namespace Obravel.Protocol.Examples
{
    /// <summary>
    /// Request contract for both example operations; the dispatcher in Main creates it through
    /// Activator.CreateInstance, so it needs a public parameterless constructor.
    /// </summary>
    public class LoginRequest : BaseDTO, IBaseRequest
    {
        /// <summary>
        /// Code 1 is the dictionary key that this property is read from, which is why every
        /// incoming message puts the login under key 1.
        /// </summary>
        [DataMember(Code = 1)]
        public string Login { get; set; }

        /// <summary>
        /// An empty or null login fails validation; in OperationTests an invalid request gets
        /// ReturnCode -1, GetErrorMessage as its DebugMessage and no send, so peer 2's message
        /// below ends that way.
        /// </summary>
        public bool IsValid => !string.IsNullOrEmpty(Login);

        public string GetErrorMessage() => "Login is empty";
    }

    public class GreetingResponse : BaseDTO, IBaseResponse
    {
        [DataMember(Code = 1)]
        public string Greeting { get; set; }
    }

    /// <summary>
    /// The short underlying type lets a value be cast straight to the Int16 return code, as at the
    /// throw in the lobby handler.
    /// </summary>
    public enum ServerErrorCode : short
    {
        /// <summary>
        /// Used as ErrorCodeType by both operations; OperationTests shows it becomes the ReturnCode
        /// when a handler throws without a code of its own.
        /// </summary>
        Banned = 10
    }

    /// <summary>On the five-parameter base.</summary>
    public class AuthenticateOperation : BaseOperation<LoginRequest, GreetingResponse, BaseOperationCode, ServerErrorCode, GreetingResponse>
    {
        /// <summary>
        /// This value is the operation's Code, and Main uses that as the key when it looks
        /// operations up by each message's code.
        /// </summary>
        protected override BaseOperationCode CodeType => BaseOperationCode.Authenticate;
        protected override ServerErrorCode ErrorCodeType => ServerErrorCode.Banned;
    }

    /// <summary>On the six-parameter base.</summary>
    public class JoinLobbyOperation : BaseOperation<LoginRequest, GreetingResponse, BaseOperationCode, ServerErrorCode, GreetingResponse, CustomOperationResponse>
    {
        protected override BaseOperationCode CodeType => BaseOperationCode.JoinLobby;
        protected override ServerErrorCode ErrorCodeType => ServerErrorCode.Banned;
    }

    public class Peer : IPeer
    {
        public int Id { get; set; }
    }

    /// <summary>
    /// Sends each IObjectMapper call to ServerOperationMapper with DataMemberAttribute, so
    /// properties are matched to dictionary keys by their DataMember codes.
    /// </summary>
    public class DataMemberMapper : IObjectMapper
    {
        public T Get<T>(Dictionary<byte, object> data) where T : IBaseDTO
            => ServerOperationMapper.Get<T, DataMemberAttribute>(data);

        public void SetObjectFromDictionary<T>(Dictionary<byte, object> dictionary, T dto) where T : IBaseDTO
            => ServerOperationMapper.SetObjectFromDictionary<T, DataMemberAttribute>(dictionary, dto);

        public Dictionary<byte, object> ToDictionary<T>(T data) where T : IBaseDTO
            => ServerOperationMapper.ToDictionary<T, DataMemberAttribute>(data);
    }

    public static class Program
    {
        public static void Main()
        {
            // Register the mapper before any request is initialised or any reply is built from a
            // contract.
            CustomObjectMapper.Init(new DataMemberMapper());
            // Static sender shared by every operation; it gets the peer id, the reply and the
            // handler's changed contract.
            BaseOperation.SendOperationResponse = (peerId, response, changed) =>
                Console.WriteLine("send to peer {0}: {1}", peerId, response);

            var operations = new BaseOperation[]
            {
                new AuthenticateOperation
                {
                    // The out value must be assigned; null here means the sender gets no changed
                    // contract.
                    OnRequestHandler = (LoginRequest request, IPeer peer, out GreetingResponse changed) =>
                    {
                        changed = null;
                        return new GreetingResponse { Greeting = "welcome " + request.Login };
                    }
                },
                new JoinLobbyOperation
                {
                    OnRequestHandler = (LoginRequest request, IPeer peer, out GreetingResponse changed) =>
                    {
                        // One fixed login is refused with Banned, so peer 3 is answered with
                        // ReturnCode 10; the explicit code equals ErrorCodeType, so leaving it out
                        // would give the same value.
                        if (request.Login == "mallory")
                            throw new OperationException(request.Login + " is banned", (short)ServerErrorCode.Banned);
                        // This changed contract goes to the sender as its third argument, next to
                        // the reply.
                        changed = new GreetingResponse { Greeting = request.Login + " in lobby" };
                        return new GreetingResponse { Greeting = "lobby joined by " + request.Login };
                    }
                }
            }.ToDictionary(operation => operation.Code);

            // Four messages: authenticate and lobby join from peer 1, an empty login from peer 2
            // that fails validation, and a banned login from peer 3.
            var incoming = new (int PeerId, BaseOperationCode Code, Dictionary<byte, object> Parameters)[]
            {
                (1, BaseOperationCode.Authenticate, new Dictionary<byte, object> { { 1, "alice" } }),
                (1, BaseOperationCode.JoinLobby, new Dictionary<byte, object> { { 1, "alice" } }),
                (2, BaseOperationCode.Authenticate, new Dictionary<byte, object> { { 1, "" } }),
                (3, BaseOperationCode.JoinLobby, new Dictionary<byte, object> { { 1, "mallory" } })
            };

            // The messages are handled one by one in order, so peer 1 authenticates before it
            // joins the lobby.
            foreach (var message in incoming)
            {
                // As a server's dispatcher does: the request type comes from the operation.
                var operation = operations[(byte)message.Code];
                // The concrete request type comes from the operation, so the dispatcher never
                // names LoginRequest itself.
                var request = (IBaseRequest)Activator.CreateInstance(operation.RequestType());
                ((IBaseDTO)request).Init(message.Parameters);
                // A fresh Peer per message carries only the id that the sender is given.
                var reply = operation.OnOperationRequest(request, new Peer { Id = message.PeerId });
                Console.WriteLine("reply: {0} {1}", reply, reply.DebugMessage);
            }

            // Each ReadValue is taken once after all messages have been handled, so these lines
            // show what those four messages did to each operation's counters.
            foreach (var operation in operations.Values)
            {
                Console.WriteLine("{0} = {1:F1}, {2} = {3} ticks",
                                  operation.CountPerSecCounter.Name, operation.CountPerSecCounter.ReadValue(),
                                  operation.TimeAvgCounter.Name, operation.TimeAvgCounter.ReadValue());
            }
        }
    }
}
