namespace Obravel.Protocol.CustomOperations
{
    /// <summary>
    /// Интерфейс отправителя запроса.
    /// </summary>
    public interface IPeer
    {
        /// <summary>
        /// Идентификатор отправителя.
        /// </summary>
        int Id { get; }
    }
}
