using System.Collections.Generic;
using Obravel.Protocol.DataTransferObjects;

namespace Obravel.Protocol.Mapper
{
    /// <summary>
    /// Non-generic mapper contract restricted to IBaseDTO types; the instance registered through
    /// CustomObjectMapper.Init backs every DTO conversion in BaseDTOExt.
    /// </summary>
    public interface IObjectMapper
    {
        /// <summary>
        /// Создание объекта типа T с заполнением на основе словаря.
        /// </summary>
        /// <typeparam name="T">Тип объекта.</typeparam>
        /// <param name="data">Словарь с данными объекта.</param>
        /// <returns>Новый объект типа T.</returns>
        T Get<T>(Dictionary<byte, object> data) where T : IBaseDTO;

        /// <summary>
        /// Создание объекта типа T с заполнением на основе словаря
        /// </summary>
        /// <param name="dictionary">Словарь с данными объекта</param>
        /// <param name="dto">Существующий объект для заполнения</param>
        void SetObjectFromDictionary<T>(Dictionary<byte, object> dictionary, T dto) where T : IBaseDTO;

        /// <summary>
        /// Создание словаря на основе свойств объекта.
        /// </summary>
        /// <typeparam name="T">Тип объекта.</typeparam>
        /// <param name="data">Объект с данными.</param>
        /// <returns>Словарь с данными.</returns>
        Dictionary<byte, object> ToDictionary<T>(T data) where T : IBaseDTO;
    }
}
