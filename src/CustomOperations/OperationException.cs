using System;
using Obravel.Protocol.RequestAndResponse;

namespace Obravel.Protocol.CustomOperations
{
    /// <summary>
    /// Исключение обработчика операции.
    /// </summary>
    public class OperationException : Exception
    {
        /// <summary>
        /// Исключение обработчика операции.
        /// </summary>
        /// <param name="message">Сообщение.</param>
        /// <param name="errorCode">Код ошибки; без него берется код ошибки операции.</param>
        /// <param name="response">Частичный респонс.</param>
        public OperationException(string message, Int16? errorCode = null, IBaseResponse response = null)
            : base(message)
        {
            ErrorCode = errorCode;
            Response = response;
        }

        /// <summary>
        /// Код ошибки.
        /// </summary>
        public Int16? ErrorCode { get; }

        /// <summary>
        /// Частичный респонс.
        /// </summary>
        public IBaseResponse Response { get; }
    }
}
