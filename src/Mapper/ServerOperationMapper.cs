using System;
using System.Collections.Generic;
using System.Reflection;
using Obravel.Extentions;
using Obravel.Protocol.Types;

namespace Obravel.Protocol.Mapper
{
    /// <summary>
    /// Класс маппер для сериализаци TA объектов.
    /// </summary>
    public static class ServerOperationMapper
    {
        /// <summary>
        /// Создание объекта типа T с заполнением на основе словаря.
        /// </summary>
        /// <typeparam name="T">Тип объекта.</typeparam>
        /// <typeparam name="TA">Атрибут свойства к которому будет обращатсья маппер.</typeparam>
        /// <param name="data">Словарь с данными объекта.</param>
        /// <returns>Новый объект типа T.</returns>
        public static T Get<T, TA>(Dictionary<byte, object> data) where TA : Attribute, IDataMemberAttribute
        {
            var result = Activator.CreateInstance<T>();
            SetObjectFromDictionary<T, TA>(data, result);
            return result;
        }

        /// <summary>
        /// Создание объекта типа T с заполнением на основе словаря
        /// </summary>
        /// <param name="data">Словарь с данными объекта</param>
        /// <param name="t">Существующий объект для заполнения</param>
        public static void SetObjectFromDictionary<T, TA>(Dictionary<byte, object> data, T t) where TA : Attribute, IDataMemberAttribute
        {
            // Only properties carrying TA are visited; the attribute's Code is the dictionary key,
            // so two properties sharing a code would read the same entry.
            var cachedProperties = t.GetType().GetCachedProperties<TA>();
            foreach (var cachedProperty in cachedProperties)
            {
                var dataMemberAttribute = cachedProperty.Attribute;
                var code = dataMemberAttribute.Code;
                // A cached entry without PropertyInfo is treated as a broken mapping and stops the
                // whole fill, before any lookup in the dictionary.
                if (cachedProperty.PropertyInfo == null)
                    throw new Exception($"Error: property [code = {code}]");
                object element;
                if (data.TryGetValue(code, out element))
                {
                    try
                    {
                        // Wire data arrives as object[]; list-typed properties need it converted,
                        // since an array cannot be assigned to a List property.
                        var value = element as object[];
                        if (value != null)
                        {
                            var type = cachedProperty.PropertyInfo.PropertyType;

                            if (type == typeof(List<Dictionary<byte, object>>))
                            {
                                var result = new List<Dictionary<byte, object>>(value.Length);
                                foreach (var obj in value)
                                {
                                    // Every element must be a Dictionary<byte, object>; any other
                                    // element throws InvalidCastException, which is rewrapped
                                    // below with the property code.
                                    result.Add((Dictionary<byte, object>)obj);
                                }
                                cachedProperty.PropertyInfo.SetValue(t, result, null);
                            }
                            else if (type == typeof(List<object>))
                            {
                                var result = new List<object>(value);
                                cachedProperty.PropertyInfo.SetValue(t, result, null);
                            }
                            else
                            {
                                // Other array-typed properties get the object[] as is, so the
                                // property must accept object[] or SetValue fails.
                                cachedProperty.PropertyInfo.SetValue(t, value, null);
                            }
                        }
                        else
                        {
                            cachedProperty.PropertyInfo.SetValue(t, element, null);
                        }
                        
                    }
                    catch (Exception e)
                    {
                        // element may be null here: a null value fails the `as` test and goes to
                        // the plain SetValue branch, whose setter may throw on it.
                        throw new Exception($"Error: property [code = {code}, type = {cachedProperty.PropertyInfo.PropertyType.Name}], value [type = {element?.GetType().Name ?? "null"}]", e);
                    }
                }
                else if (!dataMemberAttribute.IsOptional)
                {
                    // A missing key is only an error for non-optional members; optional ones keep
                    // whatever value the object already had.
                    throw new Exception($"Not optional value not found! Code = {dataMemberAttribute.Code} Property = {cachedProperty.PropertyInfo.Name}, Type = {typeof(T).Name}");
                }
            }
        }

        /// <summary>
        /// Создание словаря на основе свойств объекта.
        /// </summary>
        /// <typeparam name="T">Тип объекта.</typeparam>
        /// <typeparam name="TA">Атрибут свойства к которому будет обращатсья маппер.</typeparam>
        /// <param name="data">Объект с данными.</param>
        /// <returns>Словарь с данными.</returns>
        public static Dictionary<byte, object> ToDictionary<T, TA>(T data) where TA : Attribute, IDataMemberAttribute
        {
            // Null input yields an empty dictionary rather than an exception.
            if (data == null)
                return new Dictionary<byte, object>();
            
            var cachedProperties = data.GetType().GetCachedProperties<TA>();
            var result = new Dictionary<byte, object>(cachedProperties.Count);
            foreach (var cachedProperty in cachedProperties)
            {
                // Add throws on a duplicate Code, so codes must be unique per type. Null property
                // values are written as null entries, not skipped.
                result.Add(cachedProperty.Attribute.Code, cachedProperty.PropertyInfo.GetValue(data, null));
            }

            return result;
        }
    }
}
