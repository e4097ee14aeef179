/*
 * Handles one typed request: it checks the request, logs it, runs the assigned OnRequestHandler
 * delegate, and turns the handler's result or any exception into a CustomOperationResponse
 * carrying this operation's Code. A derived class supplies CodeType and ErrorCodeType, and Code,
 * CodeName, ErrorCode and ErrorCodeName are computed from them on each read. After the handler
 * runs, whether it succeeds or fails, the response goes to ProcessAndSendOperationResponse with
 * the peer's Id and the handler's refresh data, and then UpdateCounters gets the start time.
 */
using System;
using Obravel.Protocol.DataTransferObjects;
using Obravel.Protocol.RequestAndResponse;
using Obravel.Extentions;
using Obravel.Logger;

namespace Obravel.Protocol.CustomOperations
{
    /// <summary>
    /// Base for operations bound to an enum-like code type TCode and error type TErrorCode; both are
    /// converted with Convert, so their values must fit a Byte and an Int16.
    /// </summary>
    public abstract class BaseOperation<T, TR,
                                        TCode, TErrorCode, TChangedProperties> : BaseOperation

        where T : IBaseRequest

        where TR : IBaseResponse,
                   new()

        where TCode : struct

        where TErrorCode : struct

        where TChangedProperties : IBaseDTO,
                   new()
    {
        public OperationRequestHandler<T, TR, TChangedProperties> OnRequestHandler;

        #region BaseOperation overrides
        protected abstract TCode CodeType { get; }
        public override Byte Code
        {
            get
            {
                return Convert.ToByte(CodeType);
            }
        }
        public override String CodeName
        {
            get
            {
                return CodeType.ToString();
            }
        }

        protected abstract TErrorCode ErrorCodeType { get; }
        public override Int16 ErrorCode
        {
            get
            {
                return Convert.ToInt16(ErrorCodeType);
            }
        }
        public override String ErrorCodeName
        {
            get
            {
                return ErrorCodeType.ToString();
            }
        }
        #endregion

        /// <summary>
        /// CodeName, and so the derived CodeType, is read here before the derived constructor body
        /// runs, so CodeType must not depend on fields that constructor sets.
        /// </summary>
        protected BaseOperation()
        {
            InitCounters(CodeName);
        }
        public override Type RequestType()
        {
            return typeof(T);
        }

        public override IOperationResponse OnOperationRequest(IBaseRequest request, IPeer peer)
        {
            DateTime start = DateTime.UtcNow;

            IOperationResponse operationResponse = new CustomOperationResponse(Code);

            // An invalid request returns at once with return code -1: the handler is not run,
            // nothing is sent and the counters are not updated.
            if (!request.IsValid)
            {
                SetResponse(operationResponse, request.GetErrorMessage(), -1, Code);
                return operationResponse;
            }

            if (Log.Logger.ShouldLog(LogLevel.Info))
            {
                Log.i(request.ToViewString());
            }

            // If the handler throws, this keeps its default unless the handler had already
            // assigned its out argument, and whatever value it holds is still sent below.
            TChangedProperties refreshData = default(TChangedProperties);
            try
            {
                // A request of the wrong type or a null handler throws here, and the general catch
                // turns that into an ErrorCode response.
                TR response = OnRequestHandler((T)request, peer, out refreshData);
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

                // An OperationException may carry its own error code; without one, this
                // operation's ErrorCode is used, and the message is logged at Warn.
                SetResponse(operationResponse, string.Format("{0} failed, operation exception={1}",
                                                             GetType().Name, e.Message),
                                               e.ErrorCode ?? ErrorCode,
                                               logLevel: LogLevel.Warn);
            }
            catch (Exception e)
            {
                // The message holds the whole exception text, stack trace included, because e
                // itself is formatted rather than e.Message.
                SetResponse(operationResponse, string.Format("{0} failed, exception={1}",
                                                             GetType().Name, e),
                                               ErrorCode);
            }

            ProcessAndSendOperationResponse(operationResponse, peer.Id, refreshData);

            UpdateCounters(start);

            return operationResponse;
        }
    }
}
