using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Obravel.Extentions
{
    /// <summary>
    /// Методы расширения для отображения объектов в строку.
    /// </summary>
    public static class ObjectExt
    {
        /// <summary>
        /// Строка со свойствами объекта в одну строку.
        /// </summary>
        /// <param name="obj">Объект.</param>
        public static string ToViewString(this object obj)
        {
            return obj == null ? "null" : obj.ToViewString(obj.GetType());
        }

        /// <summary>
        /// Строка со свойствами объекта, объявленными в типе type; ToString самого объекта не вызывается.
        /// </summary>
        /// <param name="obj">Объект.</param>
        /// <param name="type">Тип, свойства которого выводятся.</param>
        public static string ToViewString(this object obj, Type type)
        {
            return "{" + string.Join(", ", type.GetProperties()
                                              .Where(p => p.GetIndexParameters().Length == 0)
                                              .Select(p => p.Name + "=" + ToView(p.GetValue(obj, null)))) + "}";
        }

        /// <summary>
        /// Строка с содержимым словаря; для null - "null".
        /// </summary>
        /// <param name="dictionary">Словарь.</param>
        public static string ToDebugString(this Dictionary<byte, object> dictionary)
        {
            return ToView(dictionary);
        }

        private static string ToView(object value)
        {
            if (value == null)
                return "null";
            if (value is string)
                return (string)value;

            var dictionary = value as IDictionary;
            if (dictionary != null)
                return "{" + string.Join(", ", dictionary.Keys.Cast<object>()
                                                         .Select(key => key + "=" + ToView(dictionary[key]))) + "}";

            var enumerable = value as IEnumerable;
            if (enumerable != null)
                return "[" + string.Join(", ", enumerable.Cast<object>().Select(ToView)) + "]";

            return value.ToString();
        }
    }
}
