namespace Obravel.Protocol.DataTransferObjects
{
    /// <summary>
    /// Интерфейс дата контракта, который маппер переводит в словарь и обратно.
    /// </summary>
    public interface IBaseDTO
    {
    }
}
