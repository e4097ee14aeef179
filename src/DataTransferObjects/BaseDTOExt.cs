using System.Collections.Generic;
using System.Linq;
using Obravel.Protocol.Mapper;

namespace Obravel.Protocol.DataTransferObjects
{
    /// <summary>
    /// Методы расширения для работы с List интерфейса IBaseDTO.
    /// </summary>
    public static class BaseDTOExt
    {
        /// <summary>
        /// Создать List из словарей, на основе объекта IBaseDto.
        /// </summary>
        /// <typeparam name="T">Тип объекта.</typeparam>
        /// <param name="enumerable">Массив объектов.</param>
        /// <returns>List словарей объектов.</returns>
        public static List<Dictionary<byte, object>> ToDictionaryList<T>(this IEnumerable<T> enumerable) where T : IBaseDTO
        {
            // The list is built eagerly, so every element is converted here and any mapping
            // exception surfaces at this call.
            return ToDictionaryEnumerable(enumerable).ToList();
        }
        /// <summary>
        /// Создать массив объектов из IEnumerable IBaseDTO.
        /// </summary>
        /// <typeparam name="T">Тип объекта.</typeparam>
        /// <param name="enumerable">Массив объектов.</param>
        /// <returns>Массив объектов.</returns>
        public static object[] ToObjectArray<T>(this IEnumerable<T> enumerable) where T : IBaseDTO
        {
            // Each dictionary is boxed into object[] to match the array form that
            // SetObjectFromDictionary expects for list properties.
            return ToDictionaryEnumerable(enumerable).Select(x => (object)x).ToArray();
        }

        /// <summary>
        /// Перевод списка объектов IBaseDTO в словарь.
        /// </summary>
        /// <typeparam name="T">Тип объекта.</typeparam>
        /// <param name="enumerable">Список объектов object.</param>
        /// <returns>Список словарей объектов.</returns>
        public static IEnumerable<Dictionary<byte, object>> ToDictionaryEnumerable<T>(this IEnumerable<T> enumerable) where T : IBaseDTO
        {
            // Deferred: ToDictionary runs per element only when the result is enumerated, and runs
            // again on each enumeration.
            return enumerable.Select(baseDTO => baseDTO.ToDictionary());
        }

        /// <summary>
        /// Перевод списка объектов object в IEnumerable IBaseDTO.
        /// </summary>
        /// <typeparam name="T">Тип объекта.</typeparam>
        /// <param name="list">Список объектов object.</param>
        /// <returns>Список объектов.</returns>
        public static IEnumerable<T> ToDTOEnumerable<T>(this object[] list) where T : IBaseDTO, new()
        {
            // A null array gives an empty sequence; because this is an iterator, the check only
            // runs when enumeration starts.
            if (list == null)
                yield break;

            foreach (var i in list)
            {
                // Each element must be a Dictionary<byte, object>, otherwise enumeration throws
                // InvalidCastException at that element.
                yield return ((Dictionary<byte, object>) i).ToDTO<T>();
            }
        }

        /// <summary>
        /// Перевод списка словарей в IEnumerable IBaseDTO.
        /// </summary>
        /// <typeparam name="T">Тип объекта.</typeparam>
        /// <param name="list">Список словарей объектов.</param>
        /// <returns>Список объектов.</returns>
        public static IEnumerable<T> ToDTOEnumerable<T>(this IEnumerable<Dictionary<byte, object>> list) where T : IBaseDTO, new()
        {
            if (list == null)
                yield break;

            foreach (var i in list)
            {
                yield return i.ToDTO<T>();
            }
        }

        /// <summary>
        /// Переводит словарь в объект указанного типа.
        /// </summary>
        /// <typeparam name="T">Тип объекта.</typeparam>
        /// <param name="dictionary">Словарь с данными объекта.</param>
        /// <returns>Объект указанного типа.</returns>
        public static T ToDTO<T>(this Dictionary<byte, object> dictionary) where T : IBaseDTO, new()
        {
            var dto = new T();
            // The DTO is filled through CustomObjectMapper.Mapper, so CustomObjectMapper.Init must
            // have been called first.
            dto.Init(dictionary);
            return dto;
        }

        /// <summary>
        /// Заполняет поля объекта на основе словаря.
        /// </summary>
        /// <param name="dto">Объект дата контракта.</param>
        /// <param name="dictionary">Словарь с данными объекта.</param>
        public static void Init(this IBaseDTO dto, Dictionary<byte, object> dictionary)
        {
            // Throws NullReferenceException if CustomObjectMapper.Init was never called.
            CustomObjectMapper.Mapper.SetObjectFromDictionary(dictionary, dto);
        }

        /// <summary>
        /// Переводит объект в словарь.
        /// </summary>
        /// <param name="dto">Объект дата контракта.</param>
        /// <returns>Словарь с данными объекта.</returns>
        public static Dictionary<byte, object> ToDictionary(this IBaseDTO dto)
        {
            return CustomObjectMapper.Mapper.ToDictionary(dto);
        }
    }
}
