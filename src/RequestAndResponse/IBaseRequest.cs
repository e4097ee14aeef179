using Obravel.Protocol.CustomOperations;

namespace Obravel.Protocol.RequestAndResponse
{
    /// <summary>
    /// Интерфейс запроса.
    /// </summary>
    public interface IBaseRequest
    {
    }
}
