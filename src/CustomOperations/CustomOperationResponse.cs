/*
 * Holds an operation's code, return code, optional debug text and byte-keyed parameters, filled
 * either directly or by flattening a response object with ToDictionary.
 */
using System;
using System.Collections.Generic;
using Obravel.Protocol.RequestAndResponse;
using Obravel.Extentions;
using Obravel.Protocol.DataTransferObjects;

namespace Obravel.Protocol.CustomOperations
{
	public class CustomOperationResponse : IOperationResponse
	{
		/// <summary>
		/// Leaves OperationCode and ReturnCode at 0 and Parameters null.
		/// </summary>
		public CustomOperationResponse()
		{
		}
		public CustomOperationResponse(Byte operationCode)
		{
			OperationCode = operationCode;
		}
		public CustomOperationResponse(Byte operationCode, IBaseResponse dataContract) : this(operationCode)
		{
			this.SetParameters(dataContract);
		}
		public CustomOperationResponse(Byte operationCode,
                                       Int16 returnCode,
									   Dictionary<Byte, Object> parameters) : this(operationCode)
		{
			ReturnCode = returnCode;
			Parameters = parameters;
		}

		/// <summary>
		/// Chains through the constructor above with a ReturnCode of 0.
		/// </summary>
		public CustomOperationResponse(Byte operationCode,
									   Dictionary<Byte, Object> parameters) : this(operationCode, 0, parameters)
		{
		}

		#region Debug
		public String DebugMessage { get; set; }
		#endregion

		#region IOperationResponse implementation
		public Byte OperationCode { get; set; }
		public Int16 ReturnCode { get; set; }
		public Dictionary<Byte, Object> Parameters { get; set; }

		public void SetParameters<T>(T dataContract) where T : IBaseResponse
		{
			// A null response sets Parameters to null instead of leaving earlier values in place.
			Parameters = dataContract != null ? dataContract.ToDictionary() : null;
		}

		public void SetParameters(Dictionary<Byte, Object> parameters)
		{
			Parameters = parameters;
		}
        #endregion

		/// <summary>
		/// DebugMessage is not part of this text.
		/// </summary>
		public override String ToString()
		{
			return String.Format("[OperationCode={0}, ReturnCode={1}, Parameters={2}]",
				OperationCode,
				ReturnCode, Parameters.ToDebugString());
		}
	}
}
