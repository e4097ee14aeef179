using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Obravel.Extentions
{
    /// <summary>
    /// Свойство типа вместе с его атрибутом.
    /// </summary>
    /// <typeparam name="TA">Тип атрибута.</typeparam>
    public class CachedProperty<TA>
    {
        public CachedProperty(PropertyInfo propertyInfo, TA attribute)
        {
            PropertyInfo = propertyInfo;
            Attribute = attribute;
        }

        /// <summary>
        /// Свойство.
        /// </summary>
        public PropertyInfo PropertyInfo { get; }

        /// <summary>
        /// Атрибут свойства.
        /// </summary>
        public TA Attribute { get; }

        /// <summary>
        /// Значение свойства у объекта.
        /// </summary>
        /// <param name="obj">Объект.</param>
        public object GetValue(object obj)
        {
            return PropertyInfo.GetValue(obj, null);
        }
    }

    /// <summary>
    /// Методы расширения для Type.
    /// </summary>
    public static class TypeExt
    {
        private static class Cache<TA> where TA : Attribute
        {
            public static readonly ConcurrentDictionary<Type, IReadOnlyList<CachedProperty<TA>>> Properties =
                new ConcurrentDictionary<Type, IReadOnlyList<CachedProperty<TA>>>();
        }

        /// <summary>
        /// Свойства типа, помеченные атрибутом TA; список строится один раз на тип.
        /// </summary>
        /// <typeparam name="TA">Тип атрибута.</typeparam>
        /// <param name="type">Тип.</param>
        /// <returns>Список свойств с атрибутом.</returns>
        public static IReadOnlyList<CachedProperty<TA>> GetCachedProperties<TA>(this Type type) where TA : Attribute
        {
            return Cache<TA>.Properties.GetOrAdd(type, t => t.GetProperties()
                .Select(p => new CachedProperty<TA>(p, p.GetCustomAttribute<TA>()))
                .Where(p => p.Attribute != null)
                .ToList());
        }
    }
}
