using System;
using Obravel.Protocol.DataTransferObjects;
using Obravel.Protocol.Mapper;
using Obravel.Protocol.RequestAndResponse;

namespace Obravel.Protocol.CustomOperations
{
    /// <summary>
    /// Базова операция.
    /// </summary>
    /// <typeparam name="T">Тип реквеста.</typeparam>
    /// <typeparam name="TR">Тип респонса.</typeparam>
    /// <typeparam name="TCode">Тип типа кода операции.</typeparam>
    /// <typeparam name="TErrorCode">Тип кода ошибки.</typeparam>
    /// <typeparam name="TChangedProperties">Тип типа дата контракта.</typeparam>
    /// <typeparam name="TOperationResponse">Тип операции.</typeparam>
    public abstract class BaseOperation<T, TR, TCode, TErrorCode, TChangedProperties, TOperationResponse> : BaseOperation
        where T : IBaseRequest
        where TR : IBaseResponse, new()
        where TCode : struct
        where TErrorCode : struct
        where TChangedProperties : IBaseDTO, new()
        where TOperationResponse : IOperationResponse, new()
    {
        /// <summary>
        /// Обработчик запроса.
        /// </summary>
        public OperationRequestHandler<T, TR, TChangedProperties> OnRequestHandler;

        /// <summary>
        /// Код операции.
        /// </summary>
        public override byte Code
        {
            // Convert.ToByte throws OverflowException if the enum value of TCode lies outside 0 to
            // 255.
            get { return  Convert.ToByte(CodeType); }
        }

        /// <summary>
        /// Тип кода операции.
        /// </summary>
        protected abstract TCode CodeType { get; }
        /// <summary>
        /// Имя кода операции.
        /// </summary>
        public override string CodeName
        {
            get { return CodeType.ToString();}
        }
        /// <summary>
        /// Код ошибки.
        /// </summary>
        public override short ErrorCode
        {
            // Convert.ToInt16 throws OverflowException if the error enum value exceeds the short
            // range.
            get { return Convert.ToInt16(ErrorCodeType) ; } 
        }

        /// <summary>
        /// Тип кода ошибки.
        /// </summary>
        protected abstract TErrorCode ErrorCodeType { get; }
        /// <summary>
        /// Имя кода ошибки.
        /// </summary>
        public override string ErrorCodeName
        {
            get { return ErrorCodeType.ToString(); }
        }

        /// <summary>
        /// Конструктор базовой операции.
        /// </summary>
        protected BaseOperation()
        {
            // Runs from the base constructor, so CodeType and CodeName in derived classes must not
            // depend on fields the derived constructor sets; those are still unset here.
            InitCounters(CodeName);
        }

        /// <summary>
        /// Получить тип реквеста.
        /// </summary>
        /// <returns>Тип реквеста.</returns>
        public override Type RequestType()
        {
            return typeof(T);
        }

        /// <summary>
        /// Получить тип респонса.
        /// </summary>
        /// <returns>Тип респонса.</returns>
        protected override  IOperationResponse ResponseInstance()
        {
            return new TOperationResponse();
        }

        /// <summary>
        /// Получить значение дата контракта по умолчанию.
        /// </summary>
        /// <returns>Значение дата контракта по умолчанию.</returns>
        protected override IBaseDTO DefaultChangedProperties()
        {
            // For a reference-type TChangedProperties this is null, not a new instance, even though
            // TChangedProperties has a new() constraint.
            return default(TChangedProperties);
        }

        /// <summary>
        /// Обработчик запроса.
        /// </summary>
        /// <param name="request">Реквест.</param>
        /// <param name="peer">Отправитель.</param>
        /// <param name="changePropertiesDTO">Дата контракта - web peer.</param>
        /// <returns></returns>
        protected override IBaseResponse RequestHandler(IBaseRequest request, IPeer peer, out IBaseDTO changePropertiesDTO)
        {
            // OnRequestHandler must be assigned before a request arrives, else this throws
            // NullReferenceException. The cast throws if the request is not T.
            TR response = OnRequestHandler((T)request, peer, out var changedProperties);
            changePropertiesDTO = changedProperties;
            return response;
        }
    }
}
