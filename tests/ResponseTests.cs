/*
 * Checks how CustomOperationResponse is built from a contract and shown by ToString, and which
 * string keys CustomOperationResponseJSON.ToDictionary writes.
 */
using System.Collections.Generic;
using Obravel.Protocol.CustomOperations;
using Obravel.Protocol.Types;
using Xunit;

namespace Obravel.Protocol.Tests
{
    public class ResponseTests : ServerTestBase
    {
        [Fact]
        public void CustomOperationResponse_FromContract_AndToString()
        {
            // Join cast to byte prints as 255 in the expected string below.
            var response = new CustomOperationResponse((byte)BaseOperationCode.Join, new TestResponse { Greeting = "hi" });

            Assert.Equal("hi", response.Parameters[1]);
            // The null optional members 2 and 3 still show up among the parameters.
            Assert.Equal("[OperationCode=255, ReturnCode=0, Parameters={1=hi, 2=null, 3=null}]", response.ToString());
            // Built from a code alone, the response has null parameters.
            Assert.Equal("[OperationCode=255, ReturnCode=0, Parameters=null]", new CustomOperationResponse(255).ToString());
        }

        [Fact]
        public void CustomOperationResponseJSON_ToDictionary_LeavesOutEmptyDebugMessage()
        {
            var parameters = new Dictionary<string, object> { { "1", "hi" } };

            var withMessage = new CustomOperationResponseJSON(255, -1, "bad", parameters).ToDictionary();
            var withoutMessage = new CustomOperationResponseJSON(255, 0, null, parameters).ToDictionary();

            // Keys "0" to "3" hold the operation code, the return code, the debug message and the
            // parameters.
            Assert.Equal(new Dictionary<string, object> { { "0", (byte)255 }, { "1", (short)-1 }, { "2", "bad" }, { "3", parameters } }, withMessage);
            // A null debug message leaves out key "2", while key "3" keeps the same parameters
            // instance.
            Assert.False(withoutMessage.ContainsKey("2"));
            Assert.Same(parameters, withoutMessage["3"]);
        }
    }
}
