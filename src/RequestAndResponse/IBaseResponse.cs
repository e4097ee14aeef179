using Obravel.Protocol.DataTransferObjects;

namespace Obravel.Protocol.RequestAndResponse
{
    /// <summary>
    /// Интерфейс дата контракта респонса.
    /// </summary>
    public interface IBaseResponse : IBaseDTO
    {
    }
}
