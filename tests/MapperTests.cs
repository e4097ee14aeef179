/*
 * Checks ServerOperationMapper turning contracts into byte-keyed dictionaries and back by their
 * DataMember codes, how it reports a missing required member or a setter that throws, and how it
 * turns object arrays into lists. It also checks the list helpers ToObjectArray, ToDictionaryList
 * and ToDTOEnumerable, and the equality, hash and string form of BaseDTO. The ServerTestBase
 * constructor registers TestMapper before each test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obravel.ByteParser.DataTypes;
using Obravel.Protocol.DataTransferObjects;
using Obravel.Protocol.Mapper;
using Xunit;

namespace Obravel.Protocol.Tests
{
    public class MapperTests : ServerTestBase
    {
        [Fact]
        public void ServerOperationMapper_RoundTripsDTO()
        {
            var response = new TestResponse { Greeting = "hi", Items = new List<object> { 1 } };

            var dictionary = ServerOperationMapper.ToDictionary<TestResponse, DataMemberAttribute>(response);
            var back = ServerOperationMapper.Get<TestResponse, DataMemberAttribute>(dictionary);

            // Every member gets a key, null optional ones too; ordered by key 1, 2, 3 this gives
            // the greeting, the same list instance and null.
            Assert.Equal(new object[] { "hi", response.Items, null }, dictionary.OrderBy(x => x.Key).Select(x => x.Value));
            // This relies on BaseDTO comparing by data members, not by reference.
            Assert.Equal(response, back);
        }

        [Fact]
        public void ServerOperationMapper_MissingMembers()
        {
            // Key 1 (Name) is required and absent, and key 2 being present doesn't help; the
            // message names the missing code.
            var error = Assert.Throws<Exception>(() => ServerOperationMapper.Get<TestRequest, DataMemberAttribute>(new Dictionary<byte, object> { { 2, 1 } }));
            Assert.Contains("Code = 1", error.Message);

            var request = ServerOperationMapper.Get<TestRequest, DataMemberAttribute>(new Dictionary<byte, object> { { 1, "bob" } });
            // Count is optional and key 2 is absent, so the initializer's 7 stays.
            Assert.Equal(7, request.Count);

            // Key 1 is present but its null makes the setter throw; the test expects the
            // ArgumentNullException two inner levels below the mapper's Exception.
            var failed = Assert.Throws<Exception>(() => ServerOperationMapper.Get<StrictRequest, DataMemberAttribute>(new Dictionary<byte, object> { { 1, null } }));
            Assert.Contains("code = 1", failed.Message);
            Assert.IsType<ArgumentNullException>(failed.InnerException.InnerException);
        }

        /// <summary>
        /// Its setter rejects null, which gives a member that is present in the dictionary yet
        /// can't be set.
        /// </summary>
        public class StrictRequest : BaseDTO
        {
            private string name;

            [DataMember(Code = 1)]
            public string Name { get => name; set => name = value ?? throw new ArgumentNullException(nameof(value)); }
        }

        [Fact]
        public void ServerOperationMapper_ConvertsObjectArraysToLists()
        {
            var child = new Dictionary<byte, object> { { 1, "c" } };

            // Key 2 holds an object array of scalars and key 3 an object array of dictionaries;
            // each is mapped to its List property.
            var response = ServerOperationMapper.Get<TestResponse, DataMemberAttribute>(new Dictionary<byte, object>
            {
                { 1, "hi" }, { 2, new object[] { 1, "a" } }, { 3, new object[] { child } }
            });

            Assert.Equal(new List<object> { 1, "a" }, response.Items);
            // The child dictionary is put into the list as the same instance, not copied.
            Assert.Same(child, Assert.Single(response.Children));
        }

        [Fact]
        public void DTOList_RoundTripsThroughObjectArrayAndDictionaryList()
        {
            // Both routes, through an object array and through a list of dictionaries, must give
            // back contracts equal to the originals, in order.
            var list = new[] { new TestResponse { Greeting = "a" }, new TestResponse { Greeting = "b" } };

            Assert.Equal(list, list.ToObjectArray().ToDTOEnumerable<TestResponse>());
            Assert.Equal(list, list.ToDictionaryList().ToDTOEnumerable<TestResponse>());
        }

        [Fact]
        public void BaseDTO_EqualsByDataMembers_AndShowsValues()
        {
            var first = new TestRequest { Name = "bob", Count = 3 };
            var second = new TestRequest { Name = "bob", Count = 3 };

            // Equal data members give equality and the same hash code; a different Name breaks
            // equality.
            Assert.Equal(first, second);
            Assert.Equal(first.GetHashCode(), second.GetHashCode());
            Assert.NotEqual(first, new TestRequest { Name = "ann", Count = 3 });
            // ToString shows each data member as Name=value.
            Assert.Contains("Name=bob", first.ToString());
            Assert.Contains("Count=3", first.ToString());
        }
    }
}
