namespace Obravel.Protocol.Types
{
    /// <summary>
    /// Интерфейс атрибута.
    /// </summary>
    public interface IDataMemberAttribute
    {
        /// <summary>
        /// Код.
        /// </summary>
        byte Code { get; set; }
        /// <summary>
        /// Признак необязательности.
        /// </summary>
        bool IsOptional { get; set; }
        /// <summary>
        /// Имя.
        /// </summary>
        string Name { get; set; }
    }
}
