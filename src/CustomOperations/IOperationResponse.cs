using System;
using System.Collections.Generic;
using Obravel.Protocol.RequestAndResponse;

namespace Obravel.Protocol.CustomOperations
{
    /// <summary>
    /// Интерфейс ответа на операцию.
    /// </summary>
    public interface IOperationResponse
    {
        /// <summary>
        /// Код операции.
        /// </summary>
        Byte OperationCode { get; set; }
        /// <summary>
        /// Код возврата.
        /// </summary>
        Int16 ReturnCode { get; set; }
        /// <summary>
        /// Отладочное сообщение.
        /// </summary>
        String DebugMessage { get; set; }
        /// <summary>
        /// Параметры ответа.
        /// </summary>
        Dictionary<Byte, Object> Parameters { get; }

        /// <summary>
        /// Заполняет параметры из дата контракта.
        /// </summary>
        /// <typeparam name="T">Тип дата контракта.</typeparam>
        /// <param name="dataContract">Дата контракт.</param>
        void SetParameters<T>(T dataContract) where T : IBaseResponse;

        /// <summary>
        /// Задает параметры.
        /// </summary>
        /// <param name="parameters">Параметры.</param>
        void SetParameters(Dictionary<Byte, Object> parameters);
    }
}
