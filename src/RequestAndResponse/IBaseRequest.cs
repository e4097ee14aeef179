using Obravel.Protocol.CustomOperations;

namespace Obravel.Protocol.RequestAndResponse
{
    /// <summary>
    /// Интерфейс запроса.
    /// </summary>
    public interface IBaseRequest
    {
        /// <summary>
        /// Признак валидности запроса.
        /// </summary>
        bool IsValid { get; }

        /// <summary>
        /// Сообщение об ошибке невалидного запроса.
        /// </summary>
        /// <returns>Сообщение об ошибке.</returns>
        string GetErrorMessage();
    }
}
