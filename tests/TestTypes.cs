/*
 * Shared test fixtures: a request and a response contract mapped by DataMember codes, an error
 * enum, one operation on each generic base, a peer, a mapper that forwards to
 * ServerOperationMapper, and a base class. ServerTestBase registers that mapper and a sender that
 * records each send in the instance's Sent list. Because the sender is assigned to the static
 * BaseOperation.SendOperationResponse, parallel test runs are turned off for the assembly, so one
 * test's sends don't land in another test's list.
 */
using System;
using System.Collections.Generic;
using Obravel.ByteParser.DataTypes;
using Obravel.Protocol.CustomOperations;
using Obravel.Protocol.DataTransferObjects;
using Obravel.Protocol.Mapper;
using Obravel.Protocol.RequestAndResponse;
using Obravel.Protocol.Types;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Obravel.Protocol.Tests
{
    public class TestRequest : BaseDTO, IBaseRequest
    {
        [DataMember(Code = 1)]
        public string Name { get; set; }

        /// <summary>
        /// Optional with a default of 7, which stays when key 2 is missing.
        /// </summary>
        [DataMember(Code = 2, IsOptional = true)]
        public int Count { get; set; } = 7;

        /// <summary>
        /// A null or empty Name makes the operations reply -1 with GetErrorMessage's text.
        /// </summary>
        public bool IsValid => !string.IsNullOrEmpty(Name);

        public string GetErrorMessage() => "Name is empty";
    }

    public class TestResponse : BaseDTO, IBaseResponse
    {
        [DataMember(Code = 1)]
        public string Greeting { get; set; }

        /// <summary>
        /// Optional lists that the mapper fills from object arrays.
        /// </summary>
        [DataMember(Code = 2, IsOptional = true)]
        public List<object> Items { get; set; }

        [DataMember(Code = 3, IsOptional = true)]
        public List<Dictionary<byte, object>> Children { get; set; }
    }

    public enum TestErrorCode : short
    {
        /// <summary>
        /// The fallback return code 100 for handler exceptions without a code.
        /// </summary>
        Failed = 100
    }

    /// <summary>Operation on the five-parameter base.</summary>
    public class JoinOperation : BaseOperation<TestRequest, TestResponse, BaseOperationCode, TestErrorCode, TestResponse>
    {
        /// <summary>
        /// The counter names built from this code contain "Join".
        /// </summary>
        protected override BaseOperationCode CodeType => BaseOperationCode.Join;
        protected override TestErrorCode ErrorCodeType => TestErrorCode.Failed;
    }

    /// <summary>Operation on the six-parameter base.</summary>
    public class RpcOperation : BaseOperation<TestRequest, TestResponse, BaseOperationCode, TestErrorCode, TestResponse, CustomOperationResponse>
    {
        protected override BaseOperationCode CodeType => BaseOperationCode.Rpc;
        protected override TestErrorCode ErrorCodeType => TestErrorCode.Failed;
    }

    public class TestPeer : IPeer
    {
        public int Id { get; set; }
    }

    /// <summary>The caller's mapper, as a server registers it.</summary>
    public class TestMapper : IObjectMapper
    {
        public T Get<T>(Dictionary<byte, object> data) where T : IBaseDTO
            => ServerOperationMapper.Get<T, DataMemberAttribute>(data);

        public void SetObjectFromDictionary<T>(Dictionary<byte, object> dictionary, T dto) where T : IBaseDTO
            => ServerOperationMapper.SetObjectFromDictionary<T, DataMemberAttribute>(dictionary, dto);

        public Dictionary<byte, object> ToDictionary<T>(T data) where T : IBaseDTO
            => ServerOperationMapper.ToDictionary<T, DataMemberAttribute>(data);
    }

    /// <summary>Registers the mapper and a sender that records what it is given.</summary>
    public abstract class ServerTestBase
    {
        /// <summary>
        /// Each entry is the peer id, the reply and the changed contract, in the order of sending.
        /// </summary>
        protected readonly List<Tuple<int, IOperationResponse, IBaseDTO>> Sent = new List<Tuple<int, IOperationResponse, IBaseDTO>>();

        protected ServerTestBase()
        {
            CustomObjectMapper.Init(new TestMapper());
            // Each test instance puts its own list behind the static sender, replacing the one set
            // by the test before it.
            BaseOperation.SendOperationResponse = (peerId, response, changed) => Sent.Add(Tuple.Create(peerId, response, changed));
        }
    }
}
