using System;
using Obravel.Extentions;
using Obravel.Logger;
using Obravel.Protocol.CustomOperations.CustomCounters;
using Obravel.Protocol.DataTransferObjects;
using Obravel.Protocol.RequestAndResponse;

namespace Obravel.Protocol.CustomOperations
{
    /// <summary>
    ///  Обработчик запроса.
    /// </summary>
    /// <typeparam name="T">Тип реквеста.</typeparam>
    /// <typeparam name="TR">Тип респонса.</typeparam>
    /// <typeparam name="TChangedProperties">Тип дата контракта.</typeparam>
    /// <param name="request">Реквест.</param>
    /// <param name="peer">Отправитель.</param>
    /// <param name="changePropertiesDTO">дата контракта - web peer.</param>
    /// <returns>Респонс.</returns> 
    public delegate TR OperationRequestHandler<in T, out TR, TChangedProperties>(T request, IPeer peer, out TChangedProperties changePropertiesDTO);

    /// <summary>
    /// Базовая операция: проверяет реквест, вызывает обработчик, строит ответ, отдает его
    /// отправителю и обновляет счетчики.
    /// </summary>
    public abstract class BaseOperation
    {
        /// <summary>
        /// Отправка ответа пиру с данным идентификатором вместе с измененными свойствами; задается
        /// серверным приложением.
        /// </summary>
        public static Action<int, IOperationResponse, IBaseDTO> SendOperationResponse { get; set; }

        /// <summary>
        /// Код операции.
        /// </summary>
        public abstract byte Code { get; }
        /// <summary>
        /// Имя кода операции.
        /// </summary>
        public abstract string CodeName { get; }
        /// <summary>
        /// Код ошибки.
        /// </summary>
        public abstract short ErrorCode { get; }
        /// <summary>
        /// Имя кода ошибки.
        /// </summary>
        public abstract string ErrorCodeName { get; }

        /// <summary>
        /// Счетчик запросов в секунду.
        /// </summary>
        public CustomCountsPerSecCounter CountPerSecCounter { get; private set; }
        /// <summary>
        /// Счетчик времени обработки запросов (в тиках).
        /// </summary>
        public CustomNumericCounter TimeAvgCounter { get; private set; }

        /// <summary>
        /// Получить тип реквеста.
        /// </summary>
        /// <returns>Тип реквеста.</returns>
        public abstract Type RequestType();

        /// <summary>
        /// Создание счетчиков операции.
        /// </summary>
        /// <param name="operationName">Имя операции.</param>
        protected void InitCounters(string operationName)
        {
            CountPerSecCounter = new CustomCountsPerSecCounter(operationName);
            TimeAvgCounter = new CustomNumericCounter(operationName);
        }

        /// <summary>
        /// Учет обработанного запроса и времени его обработки.
        /// </summary>
        /// <param name="start">Время начала обработки (UTC).</param>
        protected void UpdateCounters(DateTime start)
        {
            CountPerSecCounter.Increment();
            TimeAvgCounter.Increment((DateTime.UtcNow - start).Ticks);
        }

        /// <summary>
        /// Задает код возврата и отладочное сообщение ответа и пишет сообщение в лог.
        /// </summary>
        /// <param name="response">Ответ.</param>
        /// <param name="message">Сообщение.</param>
        /// <param name="returnCode">Код возврата.</param>
        /// <param name="operationCode">Код операции для ответа, если задан.</param>
        /// <param name="logLevel">Уровень лога.</param>
        protected void SetResponse(IOperationResponse response, string message, short returnCode,
                                   byte? operationCode = null, LogLevel logLevel = LogLevel.Error)
        {
            if (operationCode.HasValue)
            {
                response.OperationCode = operationCode.Value;
            }
            response.ReturnCode = returnCode;
            response.DebugMessage = message;
            Log.Write(logLevel, message);
        }

        /// <summary>
        /// Отдает ответ и измененные свойства пиру через SendOperationResponse.
        /// </summary>
        /// <param name="response">Ответ.</param>
        /// <param name="peerId">Идентификатор пира.</param>
        /// <param name="changedProperties">Измененные свойства.</param>
        protected void ProcessAndSendOperationResponse(IOperationResponse response, int peerId, IBaseDTO changedProperties)
        {
            SendOperationResponse?.Invoke(peerId, response, changedProperties);
        }

        /// <summary>
        /// Получить новый ответ.
        /// </summary>
        protected virtual IOperationResponse ResponseInstance()
        {
            return new CustomOperationResponse();
        }

        /// <summary>
        /// Получить значение дата контракта по умолчанию.
        /// </summary>
        protected virtual IBaseDTO DefaultChangedProperties()
        {
            return null;
        }

        /// <summary>
        /// Обработчик запроса.
        /// </summary>
        /// <param name="request">Реквест.</param>
        /// <param name="peer">Отправитель.</param>
        /// <param name="changePropertiesDTO">Дата контракта - web peer.</param>
        /// <returns>Респонс.</returns>
        protected virtual IBaseResponse RequestHandler(IBaseRequest request, IPeer peer, out IBaseDTO changePropertiesDTO)
        {
            throw new NotImplementedException(GetType().Name + " has no request handler");
        }

        /// <summary>
        /// Обработка запроса: невалидный реквест получает код -1 и не отправляется; иначе ответ
        /// обработчика (или код ошибки) отправляется пиру и обновляются счетчики.
        /// </summary>
        /// <param name="request">Реквест.</param>
        /// <param name="peer">Отправитель.</param>
        /// <returns>Ответ.</returns>
        public virtual IOperationResponse OnOperationRequest(IBaseRequest request, IPeer peer)
        {
            DateTime start = DateTime.UtcNow;

            IOperationResponse operationResponse = ResponseInstance();
            operationResponse.OperationCode = Code;

            if (!request.IsValid)
            {
                SetResponse(operationResponse, request.GetErrorMessage(), -1, Code);
                return operationResponse;
            }

            if (Log.Logger.ShouldLog(LogLevel.Info))
            {
                Log.i(request.ToViewString());
            }

            IBaseDTO changedProperties = DefaultChangedProperties();
            try
            {
                IBaseResponse response = RequestHandler(request, peer, out changedProperties);
                if (Log.Logger.ShouldLog(LogLevel.Info))
                {
                    Log.i(response.ToViewString());
                }

                operationResponse.SetParameters(response);
            }
            catch (OperationException e)
            {
                if (e.Response != null)
                {
                    operationResponse.SetParameters(e.Response);
                }

                SetResponse(operationResponse, string.Format("{0} failed, operation exception={1}",
                                                             GetType().Name, e.Message),
                                               e.ErrorCode ?? ErrorCode,
                                               logLevel: LogLevel.Warn);
            }
            catch (Exception e)
            {
                SetResponse(operationResponse, string.Format("{0} failed, exception={1}",
                                                             GetType().Name, e),
                                               ErrorCode);
            }

            ProcessAndSendOperationResponse(operationResponse, peer.Id, changedProperties);
            UpdateCounters(start);

            return operationResponse;
        }
    }
}
