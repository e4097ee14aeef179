/*
 * Holds a response with string-keyed parameters and flattens it into a dictionary keyed by the
 * strings "0" to "3".
 */
using System;
using System.Collections.Generic;

namespace Obravel.Protocol.CustomOperations
{
    public class CustomOperationResponseJSON
    {
        public CustomOperationResponseJSON()
        {
        }

        public CustomOperationResponseJSON(Byte operationCode,
            Int16 returnCode,
            String debugMessage,
            Dictionary<String, Object> parameters)
        {
            OperationCode = operationCode;
            ReturnCode = returnCode;
            DebugMessage = debugMessage;
            Parameters = parameters;
        }

        public Byte OperationCode { get; set; }
        public Int16 ReturnCode { get; set; }
        public String DebugMessage { get; set; }
        public Dictionary<String, Object> Parameters { get; set; }

        public Dictionary<String, Object> ToDictionary()
        {
            var result = new Dictionary<String, Object>()
            {
				{"0", OperationCode},
				{"1", ReturnCode},
				{"3", Parameters}
			};

			// Key "2" is left out when DebugMessage is null or empty, while "3" is always present
			// even if Parameters is null; for example, code 5, return 0 and no message give the
			// keys "0", "1" and "3".
			if (!String.IsNullOrEmpty(DebugMessage))
			{
                result.Add("2", DebugMessage);
            }

            return result;
        }
    }
}
